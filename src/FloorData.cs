/*
 * Data-only component holding per-floor object references and an integer cup type.
 */
using UnityEngine;

public class FloorData : MonoBehaviour
{
    public GameObject Cup;
    public GameObject FloorText;
    public GameObject SpecialObj;
    public GameObject CupImage;
    public int cupType;
}
