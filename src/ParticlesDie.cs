/*
 * Removes its object once the attached particle system, including its children, has no live
 * particles left.
 */
using UnityEngine;

public class ParticlesDie : MonoBehaviour
{
    private ParticleSystem particles;
    // Use this for initialization
    void Start()
    {
        particles = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!particles.IsAlive())
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
