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
        for (int i = 0; i < workAnims.Count; i++)
        {
            // Stops each animation before checking it, so those after the matching level are left
            // untouched once it returns.
            workAnims[i].Stop();
            if (active && i == lv)
            {
                workAnims[i].Reset();
                workAnims[i].Play();
                return;
            }
        }
        // With no animation for this level, the last one plays without a Reset.
        if (active)
        {
            workAnims[workAnims.Count - 1].Play();
        }
    }
}
