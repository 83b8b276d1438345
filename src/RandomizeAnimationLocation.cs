/*
 * Base of the scripts that place an animated object at a random spot within limits. Start sets the
 * limits up and places the object once; the animation's event calls ChangePosition again for each
 * new spot. Subclasses decide what the limits and the chosen position mean.
 */
using UnityEngine;

public abstract class RandomizeAnimationLocation : MonoBehaviour
{
    protected float rightLimit;
    protected float leftLimit;
    protected float topLimit;
    protected float botLimit;
    protected Vector3 nextpos;

    protected virtual void Start ()
    {
        setupLimits();
        ChangePosition();
    }

    public abstract void ChangePosition ();

    protected abstract void setupLimits ();
}
