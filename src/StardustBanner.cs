/*
 * Animates a stardust gain. UpdateStardust starts a sequence driven by showStage: 1 slides the
 * banner to target and waits 1 s, 2 counts the number up to GameManager's total and waits 0.5 s, 3
 * slides back, and 0 is idle. NextStage moves between stages, resets lerp and the delay latch, and
 * shows a "+n" popup when counting begins.
 */
using UnityEngine;
using UnityEngine.UI;

public class StardustBanner : MonoBehaviour
{
    public Transform target;

    Text stardustText;
    Bonus bonusUI;

    int showStage = 0;
    int startingStardust;
    int stardust;
    Vector3 startingPos;
    Vector3 targetPos;
    float lerp;
    /// <summary>
    /// Keeps Update from queuing the same delayed NextStage every frame while it waits.
    /// </summary>
    bool delay;

    void Start()
    {
        stardustText = GetComponentInChildren<Text>();
        bonusUI = GetComponentInChildren<Bonus>(true);
        stardust = GameManager.Instance.Stardust;
        stardustText.text = stardust.ToString();
        startingPos = transform.position;
        targetPos = target.position;
    }

    void Update()
    {
        switch (showStage)
        {
            case 1:
                // The slide interpolates from fixed endpoints, so at 0.05 per frame it arrives in
                // about 20 frames. It then snaps exactly to the target.
                if ((targetPos - transform.position).magnitude < .1f)
                {
                    if (!delay)
                    {
                        delay = true;
                        transform.position = targetPos;
                        Invoke("NextStage", 1);
                    }
                }
                else
                {
                    lerp += .05f;
                    transform.position = Vector3.Lerp(startingPos, targetPos, lerp);
                }
                break;

            case 2:
                if (stardust == GameManager.Instance.Stardust)
                {
                    if (!delay)
                    {
                        delay = true;
                        Invoke("NextStage", .5f);
                    }
                }
                else
                {
                    lerp += .03f;
                    // Counting runs from the value before the gain. For example, from 100 to 150
                    // with lerp 0.5 it shows 125. The stage finishes once the truncated value
                    // equals the total.
                    stardust = (int)Mathf.Lerp(startingStardust, GameManager.Instance.Stardust, lerp);
                    stardustText.text = stardust.ToString();
                }
                break;

            case 3:
                if ((startingPos - transform.position).magnitude < .1f)
                {
                    transform.position = startingPos;
                    NextStage();
                }
                else
                {
                    lerp += .05f;
                    transform.position = Vector3.Lerp(targetPos, startingPos, lerp);
                }
                break;
        }
    }
    public void UpdateStardust()
    {
        // A call during counting is ignored, so the counting stage is not restarted. Outside it,
        // the current displayed value becomes the start of the count.
        if (showStage != 2)
        {
            showStage = 1;
            startingStardust = stardust;
        }
    }

    void NextStage()
    {
        lerp = 0;
        // After stage 3 it wraps to 0, which leaves the banner idle.
        showStage = showStage == 3 ? 0 : showStage + 1;
        if (showStage == 2)
        {
            Bonus useBonus = bonusUI;
            // If the popup is still showing from an earlier gain, a clone is made for this gain
            // and marked as copy so it destroys itself.
            if (bonusUI.gameObject.activeInHierarchy)
            {
                useBonus = Instantiate(bonusUI);
                useBonus.startPos = bonusUI.startPos;
                useBonus.transform.SetParent(transform, false);
                useBonus.copy = true;
            }

            // The popup shows the whole gain at once, for example "+50".
            useBonus.Text.text = "+" + (GameManager.Instance.Stardust - startingStardust);
            useBonus.Text.color = bonusUI.bonusColor;
            useBonus.ShowMe(.0f);
        }
        delay = false;

    }
}
