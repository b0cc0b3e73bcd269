/*
 * A split-level shop that adds table, service and waiter birth positions; its Init does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PubSplitLevelShopCom : BaseSplitLevelShopCom
{
    public List<Transform> tablePos;
    public List<Transform> servicePos;
    public List<Transform> waiterBirthPos;
    public override void Init()
    {
    }
}
