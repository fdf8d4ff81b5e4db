/*
 * Greys out this cup's UI Image when an object tagged GlassBall enters its trigger.
 */
using UnityEngine;

public class FakeCup : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.transform.tag == "GlassBall")
        {
            Color fakeCupBackColor = transform.GetComponent<UnityEngine.UI.Image>().color;
            // Each channel gets the luminance 0.3R + 0.59G + 0.11B, so pure red (1,0,0) becomes
            // (0.3,0.3,0.3); the three-argument Color sets alpha to 1.
            transform.GetComponent<UnityEngine.UI.Image>().color = new Color(
                fakeCupBackColor.r * 0.3f + fakeCupBackColor.g * 0.59f + fakeCupBackColor.b * 0.11f,
                fakeCupBackColor.r * 0.3f + fakeCupBackColor.g * 0.59f + fakeCupBackColor.b * 0.11f,
                fakeCupBackColor.r * 0.3f + fakeCupBackColor.g * 0.59f + fakeCupBackColor.b * 0.11f);
        }
    }
}
