/*
 * Moves the object in local space through vecs at a fixed slow speed, pausing at each point for
 * its entry in delays. It stops after the last point until DOPlay restarts it, and DOPause freezes
 * it where it is and hides the gem.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasketCom : MonoBehaviour
{
    public List<Vector3> vecs = new List<Vector3>();
    public List<float> delays = new List<float>();
    public int currentIndex = 0;
    float lastArrivedTime = -1;
    float speed = 0.04f;
    public GameObject gem;
    bool isPaused;
    void Start()
    {
        transform.localPosition = vecs[currentIndex];
    }

    void Update()
    {
        if (!isPaused && currentIndex < vecs.Count)
        {
            // The gem is shown only while heading to or waiting at the third point.
            gem.SetActive(currentIndex == 2);
            if (Vector3.Distance(transform.localPosition, vecs[currentIndex]) < 0.001f)
            {
                if (lastArrivedTime == -1)
                {
                    lastArrivedTime = Time.time;
                    transform.localPosition = vecs[currentIndex];
                }
                // A point without a delay entry is left at once; for example, with three points
                // and delays [1, 2], the third point is left on arrival.
                if ((delays.Count > currentIndex && Time.time - lastArrivedTime > delays[currentIndex]) || delays.Count <= currentIndex)
                {
                    currentIndex++;
                    lastArrivedTime = -1;
                }
            }
            else
            {
                transform.localPosition += (vecs[currentIndex] - transform.localPosition).normalized * speed * Time.deltaTime;
            }
        }
    }

    public void DOPlay()
    {
        // Resumes a paused path; restarts only after the path has finished.
        isPaused = false;
        if (currentIndex >= vecs.Count)
        {
            currentIndex = 0;
        }
    }
    public void DOPause()
    {
        isPaused = true;
        gem.SetActive(false);
    }
}
