/*
 * Turns a ScrollRect into a round drag area: after each drag step, the content's anchored position
 * is pulled back onto a circle whose radius is the content width.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ScrollCircle : ScrollRect
{
    private float _mRadius;
    private const float Dis = 1f;

    protected override void Start()
    {
        base.Start();
        _mRadius = content.sizeDelta.x * Dis;
    }


    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        Vector2 mContVec = content.anchoredPosition;
        // Example: with a radius of 100, a drag to (120, 160) has length 200, so the content is
        // set back to (60, 80).
        if (mContVec.magnitude > _mRadius)
        {
            mContVec = mContVec.normalized * _mRadius;
            SetContentAnchoredPosition(mContVec);
        }
    }
}
