/*
 * Gives each cup in the sibling GlassBall's CupList a distinct colour, and for cups whose
 * PlayerCup has ifHigh set, also colours the SpecialObj of their FloorData. Every coloured element
 * takes the next slot from one running counter, a high cup's SpecialObj before its cup image, so
 * the total slots are cups plus high cups. Up to 16 slots use the tail of the fixed palette; more
 * switch to evenly spaced HSV hues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CupColor : MonoBehaviour
{

    /// <summary>
    /// Sixteen fixed colours; when fewer are needed, only the last ones are used.
    /// </summary>
    private Color[] ColorList = new Color[] { new Color(1f, 0.3529412f, 0.3529412f), new Color(1f, 0.4f, 0.54509807f), new Color(1f, 0.37254903f, 0.80784315f), new Color(0.8392157f, 0.4509804f, 1f), new Color(0.7137255f, 0.44313726f, 1f), new Color(0.5019608f, 0.43137255f, 1f), new Color(0.4117647f, 0.49803922f, 1f), new Color(0.33333334f, 0.5882353f, 1f), new Color(0.22352941f, 0.9098039f, 1f), new Color(0.2f, 1f, 0.69411767f), new Color(0.16470589f, 0.9098039f, 0.16470589f), new Color(0.627451f, 1f, 0.19215687f), new Color(1f, 0.94509804f, 0.43137255f), new Color(1f, 0.78039217f, 0.23137255f), new Color(1f, 0.6039216f, 0.24313726f), new Color(1f, 0.44313726f, 0.2509804f) };

    // Use this for initialization
    void Start()
    {
        StartCoroutine(StartColoring());
    }

    private IEnumerator StartColoring()
    {
        // Reading CupList waits until the end of the first frame.
        yield return new WaitForEndOfFrame();

        int highCount = 0;
        int colorCount = 0;

        for (int i = 0; i < transform.GetComponent<GlassBall>().CupList.Length; i++)
        {
            if (transform.GetComponent<GlassBall>().CupList[i].transform.GetComponent<PlayerCup>().ifHigh)
            {
                highCount ++;
            }
        }
        yield return new WaitForEndOfFrame();
        //if too many
        if (transform.GetComponent<GlassBall>().CupList.Length + highCount > ColorList.Length)
        {

            for (int i = 0; i < transform.GetComponent<GlassBall>().CupList.Length; i++)
            {
                if (transform.GetComponent<GlassBall>().CupList[i].transform.GetComponent<PlayerCup>().ifHigh)
                {
                    // Hue is 1 - slot / total: with 17 slots, slot 0 gets hue 1 and slot 16 about
                    // 0.06, all at saturation 0.7 and full value.
                    transform.GetComponent<GlassBall>().CupList[i].transform.GetComponentInParent<FloorData>().SpecialObj.transform.GetComponent<Image>().color = Color.HSVToRGB(1f - (float)colorCount / (transform.GetComponent<GlassBall>().CupList.Length + highCount),0.7f, 1f);
                    colorCount++;
                   
                }
                transform.GetComponent<GlassBall>().CupList[i].transform.GetComponentInParent<FloorData>().CupImage.transform.GetComponent<Image>().color = Color.HSVToRGB(1f - (float)colorCount / (transform.GetComponent<GlassBall>().CupList.Length + highCount), 0.7f, 1f);
                colorCount++;
            }
        }
        else
        {
            for (int i = 0; i < transform.GetComponent<GlassBall>().CupList.Length; i++)
            {
                if (transform.GetComponent<GlassBall>().CupList[i].transform.GetComponent<PlayerCup>().ifHigh)
                {
                    // Index is 16 - total + slot, so the slots take the palette's last entries: 10
                    // cups with 2 high give 12 slots, indices 4 to 15.
                    transform.GetComponent<GlassBall>().CupList[i].transform.GetComponentInParent<FloorData>().SpecialObj.transform.GetComponent<Image>().color = ColorList[ColorList.Length-(transform.GetComponent<GlassBall>().CupList.Length + highCount)+ colorCount];
                    colorCount++;

                }
                transform.GetComponent<GlassBall>().CupList[i].transform.GetComponentInParent<FloorData>().CupImage.transform.GetComponent<Image>().color = ColorList[ColorList.Length - (transform.GetComponent<GlassBall>().CupList.Length + highCount) + colorCount];
                colorCount++;
            }
        }
    }
}
