/*
 * CupButtom colliders entering set Time.timeScale to 2 (ifFaster) or 0.5 once Started, and their
 * exit restores 1 regardless of Started.
 */
using UnityEngine;

public class Conveyor : MonoBehaviour {

	public bool ifFaster;
	public bool Started;

	void OnTriggerEnter2D(Collider2D target) {
		if (Started) {
			if (target.tag == "CupButtom") {
				if (ifFaster) {
					Time.timeScale = 2f;

				} else {
					Time.timeScale = 0.5f;

				}
			}
		}
	}
	void OnTriggerExit2D(Collider2D target) {
		if (target.tag == "CupButtom") {
			Time.timeScale = 1f;
		}
	}
}
