/*
 * A trigger volume that destroys cats entering it and plays a random death scream. The entering
 * collider must carry a CatReference, and the cat it points to is killed once, tracked by
 * currentKill, and counted as lost in the round data. In mode 0 each kill costs a life, and the
 * results show when lives reach zero; in other modes the time malus is applied instead. Every 200
 * frames, finished extra audio sources are removed.
 */
using System;
using UnityEngine;

public class KillCats : MonoBehaviour
{
    private AudioSource audioSource;

    GameObject currentKill;
    int counter = 200;

    void Start()
    {
        audioSource = GetComponentInChildren<AudioSource>();
    }

    void OnTriggerEnter(Collider other)
    {
        GameObject cat = other.gameObject.GetComponent<CatReference>().catGameObject;

        if (cat != null && cat != currentKill && cat.CompareTag("Cat"))
        {
            CameraController.Instance.StartCamShake();
            // Remembering this cat stops another of its colliders from killing and counting it a
            // second time.
            currentKill = cat;

            AudioSource catScreamAS = gameObject.AddComponent<AudioSource>();
            catScreamAS.outputAudioMixerGroup = GameManager.VolumeControl.SFX;
            AudioClip[] cScreams = Resources.LoadAll<AudioClip>("Sounds/Death Sounds/");
            catScreamAS.clip = cScreams[UnityEngine.Random.Range(0, cScreams.Length)];

            catScreamAS.transform.parent = transform;
            catScreamAS.Play();
            Destroy(cat);

            GameManager.Instance.roundData.AddCatsLost(1);

            if (GameManager.Instance.roundData.roundType == RoundType.Singleplayer) // Cat-Count Mode
            {
                GameManager.Instance.roundData.lives--;
            }
            else
            {
                GameManager.Timer.TimeBonus(GameVars.Time.malus);
            }

            if (GameManager.Instance.roundData.lives == 0) // Cat-Count Mode
            {
                UIManager.Instance.ShowResults(1f);
            }
        }
    }

    void CleanUpScreams()
    {
        // The first AudioSource found is skipped, which keeps the one Start cached; only added
        // scream sources that have stopped playing are removed.
        bool first = false;
        foreach (AudioSource src in GetComponentsInChildren<AudioSource>())
        {
            if (first)
            {
                if (!src.isPlaying)
                {
                    Destroy(src);
                }
            }
            else
            {
                first = true;
            }
        }
    }

    public void Update()
    {
        if (counter > 0) counter--;
        else
        {
            CleanUpScreams();
            counter = 200;
        }
    }
}
