/*
 * When a GlassBall reaches the floor, the cup colliders become pass-through triggers again,
 * undoing EnableBar. The floor also spawns RedBar copies at a given x, each with its width tweened
 * to full or half scale over 0.05 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Floor : MonoBehaviour
{
    public GameObject[] CupCollidersBox;
    public GameObject[] CupCollidersCircle;

    public GameObject RedBar;

    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "GlassBall")
        {
            foreach (GameObject glassCircle in CupCollidersCircle)
            {
                glassCircle.transform.GetComponent<CircleCollider2D>().isTrigger = true;
            }

            foreach (GameObject glassBox in CupCollidersBox)
            {
                glassBox.transform.GetComponent<BoxCollider2D>().isTrigger = true;
            }
        }
    }

    /// <summary>
    /// glassPlace is used as the world x position; the two creators differ only in the final scaleX
    /// target, 1 versus 0.5.
    /// </summary>
    public void CreateRedBar(float glassPlace)
    {
        // The bar takes its y, z and rotation from this floor and is parented to it.
        GameObject bar = Instantiate(RedBar, new Vector3(glassPlace, transform.position.y, transform.position.z), transform.rotation, transform);
        StartCoroutine(selfGrowAndDistruct(bar));
    }

    public void CreateRedBar2(float glassPlace)
    {
        GameObject bar = Instantiate(RedBar, new Vector3(glassPlace, transform.position.y, transform.position.z), transform.rotation, transform);
        StartCoroutine(selfGrowAndDistruct2(bar));
    }

    private IEnumerator selfGrowAndDistruct(GameObject bar)
    {
        LeanTween.scaleX(bar, 1f, 0.05f);

        yield return new WaitForSeconds(0.2f);
    }

    private IEnumerator selfGrowAndDistruct2(GameObject bar)
    {
        LeanTween.scaleX(bar, 0.5f, 0.05f);

        yield return new WaitForSeconds(0.2f);
    }
}
