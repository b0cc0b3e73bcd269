/*
 * Shows or hides one shop worker and picks the animation for the shop's model level. Every
 * animation stops, and when the worker is active, the one at index lv is reset and played.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseShopWorkerCom : MonoBehaviour
{
    public List<GameObject> activeGos;
    public List<BaseShopAnimCom> workAnims;
    public void SetShopModelAndAnimLv(int lv, bool active)
    {
        gameObject.SetActive(active);
        for (int i = 0; i < activeGos.Count; i++)
        {
            activeGos[i].SetActive(active);
        }
        bool played = false;
        for (int i = 0; i < workAnims.Count; i++)
        {
            // Every animation is stopped, and only the one for this level starts again.
            workAnims[i].Stop();
            if (active && i == lv)
            {
                workAnims[i].Reset();
                workAnims[i].Play();
                played = true;
            }
        }
        // If lv is past the end of the animation list, the last animation plays without a Reset;
        // for example, three animations and level 5 play index 2.
        if (active && !played)
        {
            workAnims[workAnims.Count - 1].Play();
        }
    }
}
