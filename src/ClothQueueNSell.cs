/*
 * Inspector layout for one seller: checkout point, seller object, queue spots.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ClothQueueNSell {
	public Transform sellPos;
	public Transform sellerTrans;
	public List<Transform> queuePos;
}
