/*
 * After maxCount frames, removes every AudioSource on this object and then removes this component.
 */
using UnityEngine;

public class CleanAudioSources : MonoBehaviour
{
    int counter = 0;
    public int maxCount = 300;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (this.counter < this.maxCount)
        {
            // With the default of 300, the cleanup runs on the 301st Update.
            this.counter += 1;
        }
        else
        {
            AudioSource[] audios = GetComponents<AudioSource>();
            foreach (AudioSource audio in audios)
            {
                Destroy(audio);
            }
            Destroy(this);
        }
    }
}
