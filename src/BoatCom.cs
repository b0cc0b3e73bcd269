/*
 * Moves a boat in an endless loop through the local points in vecs, waiting at each for its delay.
 * Every tenth of a second it turns to face its direction of travel.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoatCom : MonoBehaviour
{
    public List<Vector3> vecs = new List<Vector3>();
    public List<float> delays = new List<float>();
    public float speed =3;
    Vector3 lastVec = Vector3.zero;
    private float lastCheckDirTime = 0f;
    private const float CHECK_ROT_GAP = 0.1f;
    public int currentIndex = 0;
    float lastArrivedTime = -1;

    void Start()
    {
        transform.localPosition = vecs[currentIndex];
    }

    void Update()
    {
        if (Time.time - lastCheckDirTime > (CHECK_ROT_GAP))
        {
            lastCheckDirTime = Time.time;
            // position*2 - lastVec is one sampled step ahead: moving from (0,0,0) to (1,0,0), it
            // looks at (2,0,0).
            transform.LookAtXZ(transform.position * 2 - lastVec);
            lastVec = transform.position;
        }
        // The 0.1 gap also serves as the arrival distance on the XZ plane.
        if (transform.localPosition.DistanceXZ(vecs[currentIndex]) < CHECK_ROT_GAP)
        {
            if (lastArrivedTime == -1)
            {
                lastArrivedTime = Time.time;
                transform.localPosition = vecs[currentIndex];
            }
            if ((delays.Count > currentIndex && Time.time - lastArrivedTime > delays[currentIndex]) || delays.Count <= currentIndex)
            {
                currentIndex++;
                // After the last point, the path wraps back to the first.
                if (currentIndex >= vecs.Count)
                {
                    currentIndex = 0;
                }
                lastArrivedTime = -1;
            }
        }
        else
        {
            transform.localPosition += (vecs[currentIndex] - transform.localPosition).normalized * speed * Time.deltaTime;
        }
    }
}
