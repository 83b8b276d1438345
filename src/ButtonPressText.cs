/*
 * Press feedback for a button label. The text, and an optional subtitle, drop 5 units and the
 * subtitle turns white while a press is held over the button. isTapped records that a press began
 * here, so dragging off restores the label and dragging back re-presses it. isDown keeps the shift
 * from being applied twice in a row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ButtonPressText : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler
{
    public Text textElement;
    public Text subtitle;

    private Transform textTrans;
    private bool isDown = false;
    private bool isTapped = false;
    private bool hasSubtitle = false;

    private Vector3 tempTrans;
    private float moveAmount;
    private Color baseColor;

    private void Start()
    {
        textTrans = textElement.transform;
        // This is a world-space offset, so the drop is 5 units whatever the canvas scale.
        moveAmount = 5;
        if (subtitle != null)
        {
            hasSubtitle = true;
            // The subtitle's colour at start is kept so release and exit can restore it.
            baseColor = subtitle.color;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!isDown )
        {
            tempTrans = new Vector3(0, -moveAmount, 0);
            textTrans.position += tempTrans;
            if (hasSubtitle)
            {
                subtitle.transform.position += tempTrans;
                subtitle.color = Color.white;
            }
        }
        // These flags are set even when already down, so repeated down events do not shift the
        // label again.
        isDown = true;
        isTapped = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (isDown)
        {
            tempTrans = new Vector3(0, moveAmount, 0);
            textTrans.position += tempTrans;
            if (hasSubtitle)
            {
                subtitle.transform.position += tempTrans;
                subtitle.color = baseColor;
            }
        }
        // Both flags clear on release, so a later enter without a new press does nothing.
        isDown = false;
        isTapped = false;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Only a press still held from this button re-lowers the label on re-entry.
        if (isTapped)
        {
            tempTrans = new Vector3(0, -moveAmount, 0);
            textTrans.position += tempTrans;
            if (hasSubtitle)
            {
                subtitle.transform.position += tempTrans;
                subtitle.color = Color.white;

            }
            isDown = true;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // The label is raised only if it is currently lowered, so it never rises above its rest
        // position.
        if (isTapped && isDown)
        {
            tempTrans = new Vector3(0, moveAmount, 0);
            textTrans.position += tempTrans;
            if (hasSubtitle)
            {
                subtitle.transform.position += tempTrans;
                subtitle.color = baseColor;

            }
            isDown = false;
        }
    }
}
