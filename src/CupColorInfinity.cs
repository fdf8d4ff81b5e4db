/*
 * Colours the first Tuner.infinityFloorCount cups of BuildInfinity's FloorCupList from the same
 * 16-colour palette, two frame ends after Start. Unlike CupColor, a high cup's SpecialObj shares
 * its cup's colour rather than taking a slot of its own; instance is set in Start, not Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CupColorInfinity : MonoBehaviour
{
    public static CupColorInfinity instance;
    private Color[] ColorList = new Color[] { new Color(1f, 0.3529412f, 0.3529412f), new Color(1f, 0.4f, 0.54509807f), new Color(1f, 0.37254903f, 0.80784315f), new Color(0.8392157f, 0.4509804f, 1f), new Color(0.7137255f, 0.44313726f, 1f), new Color(0.5019608f, 0.43137255f, 1f), new Color(0.4117647f, 0.49803922f, 1f), new Color(0.33333334f, 0.5882353f, 1f), new Color(0.22352941f, 0.9098039f, 1f), new Color(0.2f, 1f, 0.69411767f), new Color(0.16470589f, 0.9098039f, 0.16470589f), new Color(0.627451f, 1f, 0.19215687f), new Color(1f, 0.94509804f, 0.43137255f), new Color(1f, 0.78039217f, 0.23137255f), new Color(1f, 0.6039216f, 0.24313726f), new Color(1f, 0.44313726f, 0.2509804f) };
    private void Start()
    {
        instance = this;
        StartCoroutine(StartColoring());
    }

    public IEnumerator StartColoring()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < Tuner.infinityFloorCount; i++)
        {
            if (BuildInfinity.instance.FloorCupList[i].transform.GetComponent<PlayerCup>().ifHigh)
            {
                // Index is 16 - FloorCupList.Length + i: with 6 cups, i 0 to 5 maps to entries 10
                // to 15, so the list may hold at most 16 cups.
                BuildInfinity.instance.FloorCupList[i].transform.GetComponentInParent<FloorData>().SpecialObj.transform.GetComponent<Image>().color = ColorList[ColorList.Length - (BuildInfinity.instance.FloorCupList.Length)+i];

            }
            BuildInfinity.instance.FloorCupList[i].transform.GetComponentInParent<FloorData>().CupImage.transform.GetComponent<Image>().color = ColorList[ColorList.Length - (BuildInfinity.instance.FloorCupList.Length) + i];
        }
    }
}
