/*
 * Makes this object's circle collider solid once an object tagged GlassBall leaves its trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleText : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D target)
    {
        if (target.tag == "GlassBall")
        {
            transform.GetComponent<CircleCollider2D>().isTrigger = false;
        }
    }
}
