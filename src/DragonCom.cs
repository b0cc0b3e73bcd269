/*
 * Each frame, briefly stops nearby persons who are not in a shop queue and turns them to face this
 * object. It asks the town for persons within 30 units. Each new one gets agent speed 0, a start
 * time, and an OnLeaveBecauseFullQueue event. After 2 seconds a person walks on. Once complete is
 * set and nobody is held, the object deactivates and forgets everyone.
 */
using CFramework;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DragonCom : MonoBehaviour
{
    /// <summary>
    /// Every person ever stopped, so nobody is stopped twice until the lists are cleared.
    /// </summary>
    private List<BasePersonCom> actionPersons=new List<BasePersonCom>();
    /// <summary>
    /// Persons held right now, mapped to the Time.time at which they were stopped.
    /// </summary>
    private Dictionary<BasePersonCom, float> persons = new Dictionary<BasePersonCom, float>();
    public bool complete;
    private TownCom town;
    void Start()
    {
        town = FindObjectOfType<TownCom>();
    }
    void Update()
    {
        var all = town.GetAllPersonNearBy(transform.position, 30f);
        for (int i = 0; i < all.Count; i++)
        {
            var person = all[i];
            if (person != null && !persons.ContainsKey(person) && !actionPersons.Contains(person))
            {


                // True for any person not in the shopping phase of BasePersonGoToShopState,
                // including persons in other states.
                if ((person.GetCurrentState() is BasePersonGoToShopState &&
                    ((BasePersonGoToShopState)person.GetCurrentState()).currentState != ePersonGoToShopState.shopping) ||
                    !(person.GetCurrentState() is BasePersonGoToShopState))
                {
                    person.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;
                    if (!persons.ContainsKey(person))
                    {
                        persons.Add(person, Time.time);
                        EvtDispatcher.Trigger(Events.OnLeaveBecauseFullQueue, person);
                        actionPersons.Add(person);
                    }
                }
            }
        }
        if (persons.Count > 0)
        {
            BasePersonCom removeOne = null;
            // The loop breaks at the first expired entry, so at most one person is released per
            // frame. Only entries reached before the break turn to face this object.
            foreach (var p in persons)
            {
                if (Time.time - p.Value > 2f)
                {
                    removeOne = p.Key;
                    break;
                }
                p.Key.transform.LookAtXZ(transform.position);
            }
            if (removeOne != null)
            {
                // Removal waits until after the loop, since changing a Dictionary during foreach
                // throws.
                persons.Remove(removeOne);
                // The restored speed is the plain walk speed, without the random spread or
                // doubling of RefreshSpeed; the person's next MoveTo sets it again.
                removeOne.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = GameStatic.GetPersonWalkSpeed();
            }
        }else if(complete)
        {
            gameObject.SetActive(false);
            actionPersons.Clear();
            persons.Clear();
        }
    }
    public void OnComplete()
    {
        complete=true;
    }
}
