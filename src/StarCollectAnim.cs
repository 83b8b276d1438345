/*
 * UI animation for a collected star. It first heads toward a detour point, then eases toward its
 * anchor target in screen pixels, speeding up every frame. On arrival it splits into two copies
 * that fly to 10% and 90% of the screen width while shrinking, and both are destroyed when they
 * reach those targets.
 */
using UnityEngine;

public class StarCollectAnim : MonoBehaviour {
    private Vector3 tweenTarget;
    private Vector3 finalTarget;
    private Vector3 currentTarget;
    private float lerp;
    private float speed;
    private int stage = 0;

    private void Awake() {
        // anchorMax lies in 0..1, so scaling it by the screen size gives the target in pixels.
        finalTarget = ((RectTransform)transform).anchorMax;
        finalTarget.x *= Screen.width;
        finalTarget.y *= Screen.height;
    }

    private void OnEnable() {
        tweenTarget = finalTarget;
        // The detour point is 200 pixels toward the target horizontally and 250 pixels away from
        // it vertically.
        int signY = (finalTarget.y < transform.position.y) ? 1 : -1;
        tweenTarget.y = transform.position.y + (250 * signY);
        int signX = (finalTarget.x > transform.position.x) ? 1 : -1;
        tweenTarget.x = transform.position.x + (200 * signX);
        lerp = 0;
        // Screen.width / 300 is integer division: a width of 1920 gives 6, so the speed is 600.
        speed = 100f * (Screen.width / 300);
    }

    // Update is called once per frame
    void Update () {
        if ((finalTarget - transform.position).magnitude < 1f) {
            stage++;
            if (stage == 1) {
                lerp = 0;
                speed = 100f * (Screen.width / 300);
                SetFinalTarget(.9f);
                StarCollectAnim newInstance = Instantiate(this);
                newInstance.transform.SetParent(transform.parent, false);
                newInstance.stage = stage;
                newInstance.SetFinalTarget(.1f);
            } else if (stage == 2) {
                Destroy(gameObject);
            }
        }		
        
        // lerp grows by 0.02 per frame, so the aim reaches finalTarget after 50 frames.
        lerp += .02f;
        currentTarget = Vector3.Lerp(tweenTarget, finalTarget, lerp);

        speed += 10f * (Screen.width / 300);

        transform.position = Vector3.MoveTowards(transform.position, currentTarget, speed * Time.deltaTime);

        if (stage == 1) {
            transform.localScale = Vector3.MoveTowards(transform.localScale, transform.localScale * .25f, 1.5f * Time.deltaTime);
        }
    }


    private void SetFinalTarget(float viewPos) {
        finalTarget.x = viewPos * Screen.width;
        tweenTarget.x = Mathf.Abs(finalTarget.x - transform.position.x);
        tweenTarget.y = finalTarget.y - 100;
    }
}
