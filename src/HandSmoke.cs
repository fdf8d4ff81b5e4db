/*
 * Spawns a smoke effect at ParticalSpot, detaches it from that point's hierarchy and destroys it
 * half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandSmoke : MonoBehaviour
{
    public GameObject ParticalSpot;
    public GameObject SmokePartical;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void CreateSmoke()
    {
        GameObject ins = Instantiate(SmokePartical, ParticalSpot.transform);
        // Moves the smoke under the first child of ParticalSpot's grandparent, keeping its world
        // position, so it stops following the hand.
        ins.transform.SetParent(ins.transform.parent.transform.parent.transform.parent.transform.GetChild(0));
        StartCoroutine(selfDistruct(ins));
    }

    IEnumerator selfDistruct(GameObject smoke)
    {

        yield return new WaitForSeconds(0.5f);
        Destroy(smoke);
    }
}
