/*
 * Each LateUpdate puts the object at its parent's position plus a fixed offset, with a fixed world
 * rotation that ignores the parent's rotation.
 */
using CFramework;
using UnityEngine;

public class PersonShadowCom : MonoBehaviour
{
    public Vector3 angle;
    public Vector3 position;
    void LateUpdate()
    {
        transform.position = transform.parent.position + position;
        transform.rotation = Quaternion.Euler(angle);
    }
}
