using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scales a bar up then back down in two steps of aniSpeed seconds each, flipping it 180 degrees
/// between them.
/// </summary>
public class EffectBar : MonoBehaviour
{
    private float aniSpeed = 0.1f;

    public IEnumerator EffectAni()
    {
        LeanTween.scaleY(transform.gameObject, 1, aniSpeed).setEase(LeanTweenType.easeOutSine);

        yield return new WaitForSeconds(aniSpeed);

        transform.Rotate(0, 0, 180);
        // Turning 180 degrees flips the local Y axis, so this shift of sizeDelta.y / 100 moves the
        // pivot to the bar's other end.
        transform.Translate(0, -(transform.GetComponent<RectTransform>().sizeDelta.y / 100), 0);

        LeanTween.scaleY(transform.gameObject, 0, aniSpeed).setEase(LeanTweenType.easeInSine);

        yield return new WaitForSeconds(aniSpeed);

        // The second flip and shift undo the first, leaving the bar where and how it started,
        // scaled to zero.
        transform.Rotate(0, 0, 180);
        transform.Translate(0, -(transform.GetComponent<RectTransform>().sizeDelta.y / 100), 0);
    }
}
