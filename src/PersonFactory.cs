/*
 * Pools person objects. Spawn reuses the first inactive person, or else builds a new one from the
 * shell prefab plus a random mesh, and adds it to the active list. Despawn deactivates the person
 * and moves it to the inactive list. Reused persons keep the mesh chosen when they were first
 * built.
 */
using CFramework;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PersonFactory : MonoBehaviour
{
    public List<GameObject> normalPersonPrefabs = new List<GameObject>();
    public List<GameObject> workerPrefabs = new List<GameObject>();
    public GameObject personPrefab;
    public List<BasePersonCom> activePersons = new List<BasePersonCom>();
    public List<BasePersonCom> inactivePersons = new List<BasePersonCom>();
    public BasePersonCom SpawnNormalPerson(Vector3 pos)
    {
        BasePersonCom person = null;
        if (inactivePersons.Count > 0)
        {
            person = inactivePersons[0];
            // The position is set while the object is still inactive, then Reset clears shops,
            // routers and state after activation.
            person.transform.position = pos;
            person.gameObject.SetActive(true);
            person.Reset();
            inactivePersons.RemoveAt(0);
        }
        else
        {

            // Random.Range with int bounds excludes the upper bound, so any prefab can be chosen;
            // an empty list throws.
            var mesh = Instantiate(normalPersonPrefabs[UnityEngine.Random.Range(0, normalPersonPrefabs.Count)]);
            person = Instantiate(personPrefab, pos, Quaternion.Euler(0, 0, 0)).GetComponent<BasePersonCom>();
            person.AddMesh(mesh);
        }
        activePersons.Add(person);
        return person;
    }
    public void DespawnNormalPerson(BasePersonCom p)
    {
        activePersons.Remove(p);
        inactivePersons.Add(p);
        p.gameObject.SetActive(false);
    }
    public void SortPersonsFromNearToFar(Vector3 pos)
    {
        // Sorts activePersons in place, nearest first, by straight-line distance to pos.
        activePersons.Sort((BasePersonCom p1, BasePersonCom p2) =>
        {
            var d1 = Vector3.Distance(p1.transform.position, pos);
            var d2 = Vector3.Distance(p2.transform.position, pos);
            if (d1 < d2)
            {
                return -1;
            }
            else if (d1 == d2)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        });
    }
    /// <summary>
    /// Counts active persons whose comeFrom equals the given value.
    /// </summary>
    public int GetActivePersonNumOfType(ePersonComeFrom comefrom)
    {

        int num = 0;
        for (int i = 0; i < activePersons.Count; i++)
        {
            if (activePersons[i].comeFrom == comefrom)
            {
                num++;
            }
        }
        return num;
    }

}
