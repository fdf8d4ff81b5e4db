/*
 * Makes a combo star bob 50 local units up and down each second until StopStar is called. It
 * shrinks the star away when a falling object tagged GlassBall touches it.
 */
using UnityEngine;
using System.Collections;

public class ComboStar : MonoBehaviour {
	public static ComboStar instance;

	// Use this for initialization
	void Start () {

		

		instance = this;
		// Started by name so that StopStar can stop it with StopCoroutine(string).
		StartCoroutine ("StarFloat");
	}
	void OnTriggerEnter2D(Collider2D target) {
		if (target.tag == "GlassBall") {
			if (target.transform.GetComponent<Rigidbody2D> ().velocity.y < 0) {
				// The star's parent is moved under the ball's parent before the 0.2 s shrink.
				transform.parent.transform.parent = target.transform.parent;
				LeanTween.scale (transform.gameObject, Vector3.zero, 0.2f).setEase (LeanTweenType.easeOutSine);
			}
		}
	}
	public void StopStar () {
		StopCoroutine ("StarFloat");
	}
	public IEnumerator StarFloat () {
		
		yield return new WaitForEndOfFrame ();

		while (true) {

			LeanTween.moveLocalY (transform.gameObject, transform.localPosition.y + 50f, 1f).setEase (LeanTweenType.easeOutSine);
			yield return new WaitForSeconds (1f);
			LeanTween.moveLocalY (transform.gameObject, transform.localPosition.y - 50f, 1f).setEase (LeanTweenType.easeOutSine);
			yield return new WaitForSeconds (1f);
		}
	}
}
