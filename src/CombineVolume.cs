/*
 * Collects the objects inside this trigger and periodically merges them into the first one
 * collected. A coroutine started in Start wakes every timeBetweenCombines seconds and folds
 * collection[1] into collection[0] until one object is left. The trigger callbacks keep the list
 * in step with objects entering and leaving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CombineVolume : MonoBehaviour
{

    List<GameObject> collection = new List<GameObject>();

    public float timeBetweenCombines = 7;

    // Use this for initialization
    void Start()
    {

        StartCoroutine(WaitForCombine(timeBetweenCombines));

    }
    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {

        // The list allows repeats; the Remove on exit drops only the first matching entry.
        collection.Add(other.gameObject);
        print("object entered");
    }

    void OnTriggerExit(Collider other)
    {

        collection.Remove(other.gameObject);
    }


    IEnumerator WaitForCombine(float waitTime)
    {

        while (true)
        {
            // With A, B and C collected, A absorbs B and then C, and A stays in the list.
            while (collection.Count > 1)
            {
                print("running combine operation...");
                GameObject thisObj = collection[0];
                GameObject targObj = collection[1];

                collection.RemoveAt(1);
                CombineMesh2.CombineMeshes(thisObj, targObj);
            }

            // The first check runs as soon as the coroutine starts, then once every waitTime
            // seconds.
            yield return new WaitForSeconds(waitTime);
        }
    }
}
