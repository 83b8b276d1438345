/*
 * Replays the Animation's default clip forever, waiting a random 2 to 5 seconds between starts,
 * while the object stays active.
 */
using UnityEngine;
using System.Collections;

public class RandomBlink : MonoBehaviour
{

    Animation animComp;

    void Start()
    {
        animComp = GetComponent<Animation>();
        StartCoroutine(DoStuff());
    }

    private IEnumerator DoStuff()
    {
        while (true)
        {
            animComp.Play();
            yield return new WaitForSeconds(Random.Range(2f, 5f));
        }
    }

    void Update()
    {

    }
}
