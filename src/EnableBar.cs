/*
 * When an object tagged GlassBall enters this trigger, every cup collider in both arrays becomes
 * solid by clearing isTrigger; Floor's trigger turns them back.
 */
using UnityEngine;

public class EnableBar : MonoBehaviour
{
    public GameObject[] CupCollidersBox;
    public GameObject[] CupCollidersCircle;

    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "GlassBall")
        {
            foreach (GameObject glassCircle in CupCollidersCircle)
            {
                // Each element must carry a CircleCollider2D, or GetComponent returns null here.
                glassCircle.transform.GetComponent<CircleCollider2D>().isTrigger = false;
            }

            foreach (GameObject glassBox in CupCollidersBox)
            {
                glassBox.transform.GetComponent<BoxCollider2D>().isTrigger = false;
            }
        }
    }
}
