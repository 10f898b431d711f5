/*
 * Resizes a RectTransform from its current size to a target size over a duration, after a delay.
 * Progress goes through Mathfx.Lerp or Mathfx.Berp depending on the interpolation type.
 * DoAnimation is a coroutine: it waits out the delay, then sets both axes once per frame until the
 * progress reaches 1.
 */
using System.Collections;
using UnityEngine;

public enum InterpolationType
{
    Lerp,
    Berp
}

/// <summary>Anime la taille d'un RectTransform, après un délai.</summary>
public class UIAnim_ChangeSize
{
    float mDuration;
    RectTransform mRect;
    Vector2 mSize;
    InterpolationType mType;
    float mDelay;

    public UIAnim_ChangeSize(float pDuration, RectTransform pRect, Vector2 pSize, InterpolationType pType, float pDelay)
    {
        mDuration = pDuration;
        mRect = pRect;
        mSize = pSize;
        mType = pType;
        mDelay = pDelay;
    }

    public IEnumerator DoAnimation()
    {
        yield return new WaitForSeconds(mDelay);
        // The start size is read after the delay, so any resize made during the wait becomes the
        // starting point.
        Vector2 lStart = mRect.rect.size;
        float lStartTime = Time.time;
        float lT = 0;
        while (lT < 1)
        {
            // Progress is time elapsed over duration: with 0.5 s, at 0.25 s in, lT is 0.5. The
            // last pass has lT at or above 1.
            lT = (Time.time - lStartTime) / mDuration;
            Vector2 lSize = lStart + (mSize - lStart) * (mType == InterpolationType.Berp ? Mathfx.Berp(0, 1, lT) : Mathfx.Lerp(0, 1, lT));
            mRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, lSize.x);
            mRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lSize.y);
            yield return null;
        }
    }
}
