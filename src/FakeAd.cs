/*
 * On Start, wraps its RawImage texture and plays it as an ad. After mTex.duration seconds, it
 * reports completion to FakeAdAPI and destroys its parent screen object. MovieTexWrapper keeps a
 * one-second duration, and its Play and Stop contain no code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FakeAd : MonoBehaviour {

    MovieTexWrapper mTex;

	// Use this for initialization
	void Start () {
        mTex = new MovieTexWrapper(GetComponent<RawImage>().mainTexture);
        PlayAd();
	}

    public void AdCompleted()
    {
        mTex.Stop();
        // The parent is the FakeAdScreen object that FakeAdAPI creates, so this removes the whole
        // ad.
        Destroy(transform.parent.gameObject);
    }

    public void PlayAd()
    {
        mTex.Play();
        StartCoroutine(delay(mTex.duration));
    }

    IEnumerator delay(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // Completion is reported before destruction, so the listener hears "complete" while the ad
        // object still exists.
        FakeAdAPI.Complete();
        AdCompleted();
    }

}

class MovieTexWrapper
{
    public float duration = 1;
    public MovieTexWrapper(Texture tex)
    {
    }

    public void Play()
    {
    }
    public void Stop()
    {
    }
}
