/*
 * Builds the endless mode's floors in batches of Tuner.infinityFloorCount, numbered upward from a
 * fixed floor 0. Start resets the score labels and runs Tune, which lays the first batch with only
 * types 2 and 3, reverses the cup array and gives it to GlassBallInfinity. BuildOtherFloor
 * replaces a batch: it destroys the floors listed in PrevFloorCupList, builds a new batch with
 * types from DecideLevel, and starts CupColorInfinity coloring. floorText, prevCupType and the
 * builder's position carry across batches, so numbering and height continue where the last batch
 * ended.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BuildInfinity : MonoBehaviour {
	public static BuildInfinity instance;

	// 執行用盤子陣列，下個關卡前刷新
	public GameObject[] FloorCupList;
	// 非執行用陣列，總是保持最新
	public GameObject[] PrevFloorCupList;

	public GameObject GlassBall;

	/// <summary>
	/// Holds the next number to print on a floor. It starts at 1, rises by 1 per floor and by 2
	/// after a type 3 floor, and drives DecideLevel's difficulty.
	/// </summary>
	int floorText;
	int prevCupType;
	int nowCupType;
	// Use this for initialization
	void Start () {
		GameScene.instance.TopLevelText.transform.GetComponent<Text> ().text = "SCORE: 0";
		GameScene.instance.TopTryText.transform.GetComponent<Text> ().text = "BEST: " + TechMgr.Datastore.GameDb.endlessHighestScore.ToString ();


		instance = this;
		floorText = 1;
		StartCoroutine (Tune ());
	}
	IEnumerator Tune() {
		// 開始動作得等到這Frame結束才執行
		yield return new WaitForEndOfFrame ();

		// 依據關卡盤數開始生成盤，一個生下來再生下一個
		FloorCupList = new GameObject[Tuner.infinityFloorCount];

		// The base floor uses prefab 0, is centered at x 0, is labelled 0 and gets a fixed color.
		// It is kept out of FloorCupList, so the ball's list covers only the numbered floors.
		GameObject CurrentFloorFirst = Instantiate (CreateLevelInfinity.instance.FloorPrefab [0], transform);
		CurrentFloorFirst.transform.GetComponent<FloorData> ().Cup.transform.localPosition = new Vector3 (0, CurrentFloorFirst.transform.GetComponent<FloorData> ().Cup.transform.localPosition.y, CurrentFloorFirst.transform.GetComponent<FloorData> ().Cup.transform.localPosition.z);
		CurrentFloorFirst.transform.GetComponent<FloorData> ().cupType = 0;
		CurrentFloorFirst.transform.SetParent (transform.parent);
		CurrentFloorFirst.transform.SetSiblingIndex (1);
		CurrentFloorFirst.transform.GetComponentInParent<FloorData> ().CupImage.transform.GetComponent<Image> ().color = new Color (1f, 0.3529412f, 0.3529412f);
		CurrentFloorFirst.transform.GetComponent<FloorData> ().FloorText.transform.GetComponent<Text> ().text = "0";

		transform.Translate (0, 5.40f, 0);



		for (int i = 0; i < Tuner.infinityFloorCount; i++) {

			int ThisFloorType;
			// The first four floors of the opening batch are always type 2. From the fifth floor
			// on, each is type 3 or type 2 with equal odds.
			if (i > 3) {
				if (Random.Range (0, 2) == 0) {
					ThisFloorType = 3;
				}
				else {
						ThisFloorType = 2;
			
				}
			}
			else {
				ThisFloorType = 2;
			}
			 
				
				
			GameObject CurrentFloor = Instantiate (CreateLevelInfinity.instance.FloorPrefab [ThisFloorType], transform);
			CurrentFloor.transform.GetComponent<FloorData> ().cupType = ThisFloorType;

			CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.localPosition = new Vector3(Random.Range(-100, 101) * ((Screen.width / (Screen.height / 2272f)) - CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.GetComponent<RectTransform>().sizeDelta.x) / 200, CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.localPosition.y, CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.localPosition.z);

			CurrentFloor.transform.SetParent (transform.parent);
			CurrentFloor.transform.SetSiblingIndex (1);



			// 讓下個盤相較於前一個盤往上移

			transform.Translate (0, 5.40f, 0);
			// Type 3 floors take a double 5.4 step and use two numbers, so if the floor labelled 5
			// is type 3, the next floor shows 7.
			if (ThisFloorType == 3) {
				transform.Translate (0, 5.40f, 0);
			}
			// 把每一個剛生下來的槽建順序存起來供圓球建制
			FloorCupList [i] = CurrentFloor.transform.GetComponent<FloorData> ().Cup;


			//把放在盤子上的數字填進去
			CurrentFloor.transform.GetComponent<FloorData>().FloorText.transform.GetComponent<Text>().text = string.Format("{0}", floorText);

			// 這個數字每次加上1
			if (ThisFloorType == 3) {
				floorText += 1;
			}
			floorText += 1;

			if (i == Tuner.infinityFloorCount - 1) {
				prevCupType = ThisFloorType;
			}
		}
		// Reversed before being handed over, so the ball reads the last floor built first.
		System.Array.Reverse (FloorCupList);
		GlassBall.transform.GetComponent<GlassBallInfinity> ().CupList = FloorCupList;
		yield return new WaitForEndOfFrame ();
	}
	public IEnumerator BuildOtherFloor() {

		// 開始動作得等到這Frame結束才執行
		yield return new WaitForEndOfFrame ();

		// 刪除盤的功能得到幀末執行
		foreach (GameObject floor in PrevFloorCupList) {
			// Destroys each cup's parent object, so the whole floor goes rather than the cup
			// alone.
			Destroy (floor.transform.parent.transform.gameObject);
		}

		// 依據關卡盤數開始生成盤，一個生下來再生下一個
		FloorCupList = new GameObject[Tuner.infinityFloorCount];

		for (int i = 0; i < Tuner.infinityFloorCount; i++) {

			int ThisFloorType = DecideLevel ();

			// Below the seventh threshold, a type 6 after types 3-5 becomes type 2. prevCupType is
			// the floor below: the previous batch's last floor, then each floor built here.
			if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [6] && ThisFloorType == 6) {
				if (prevCupType == 3 || prevCupType == 4 || prevCupType == 5) {
					ThisFloorType = 2;
				}
			}
			prevCupType = ThisFloorType;

			// FloorPrefab needs an entry for every type DecideLevel can return, 2 through 8.
			GameObject CurrentFloor = Instantiate (CreateLevelInfinity.instance.FloorPrefab [ThisFloorType], transform);
			CurrentFloor.transform.GetComponent<FloorData> ().cupType = ThisFloorType;
			CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.localPosition = new Vector3(Random.Range(-100, 101) * ((Screen.width / (Screen.height / 2272f)) - CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.GetComponent<RectTransform>().sizeDelta.x) / 200, CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.localPosition.y, CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.localPosition.z);
			CurrentFloor.transform.SetParent (transform.parent);
			CurrentFloor.transform.SetSiblingIndex (1);

			if (ThisFloorType == 8) {
				// Here a type 8 SpecialObj's y is 540 * Random.Range(0, 2) + 150, which gives
				// either 150 or 690 with equal odds.
				CurrentFloor.transform.GetComponent<FloorData> ().SpecialObj.transform.localPosition = new Vector3 (Random.Range (-100, 101) * ((Screen.width / (Screen.height / 2272f)) - CurrentFloor.transform.GetComponent<FloorData> ().Cup.transform.GetComponent<RectTransform> ().sizeDelta.x) / 200, 540 * Random.Range (0, 2) + 150, CurrentFloor.transform.GetComponent<FloorData> ().SpecialObj.transform.localPosition.z);
				CurrentFloor.transform.GetComponent<FloorData> ().SpecialObj.transform.SetParent (transform.parent);
				CurrentFloor.transform.GetComponent<FloorData> ().SpecialObj.transform.SetSiblingIndex (99);
			}


			// 讓下個盤相較於前一個盤往上移
			transform.Translate (0, 5.40f, 0);
			// Unlike level mode, only type 3 takes the double step and double number here. Type 6
			// floors advance by one step.
			if (ThisFloorType == 3) {
				transform.Translate (0, 5.40f, 0);
			}
			// 把每一個剛生下來的槽建順序存起來供圓球建制
			FloorCupList [i] = CurrentFloor.transform.GetComponent<FloorData> ().Cup;


			//把放在盤子上的數字填進去
			CurrentFloor.transform.GetComponent<FloorData> ().FloorText.transform.GetComponent<Text> ().text = string.Format ("{0}", floorText);

			// 這個數字每次加上1
			if (ThisFloorType == 3) {
				floorText += 1;
			}
			floorText += 1;


		}
		// Put in the same order as the first batch before coloring starts.
		System.Array.Reverse (FloorCupList);
		StartCoroutine (CupColorInfinity.instance.StartColoring ());
	}
	/// <summary>
	/// Returns a floor type from 2 to 8. While floorText is below half the endless best score, it
	/// returns type 3 half the time; with a best of 0 that bias never applies. Otherwise it walks
	/// the seven LevelUpPoint thresholds for endlessABTestType1 and stops at the first one
	/// floorText does not exceed, and each later tier widens Random.Range(2, n) by one type. For
	/// example, with thresholds 5 and 10 first, floorText 8 passes 5, stops at 10 and returns 2 or
	/// 3.
	/// </summary>
	int DecideLevel() {
		if (floorText < TechMgr.Datastore.GameDb.endlessHighestScore / 2f) {
			if (Random.Range (0, 2) == 0) {
				return 3;
			} else {
				if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [0]) {
					return 2;
				} else if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [1]) {
					return Random.Range (2, 4);
				} else if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [2]) {
					return Random.Range (2, 5);
				} else if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [3]) {
					return Random.Range (2, 6);
				} else if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [4]) {
					return Random.Range (2, 7);
				} else if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [5]) {
					return Random.Range (2, 8);
				} else if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [6]) {
					return Random.Range (2, 9);
				} else {
					return Random.Range (2, 9);
				}
			}
		} else {

			if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [0]) {
				return 2;
			} else if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [1]) {
				return Random.Range (2, 4);
			} else if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [2]) {
				return Random.Range (2, 5);
			} else if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [3]) {
				return Random.Range (2, 6);
			} else if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [4]) {
				return Random.Range (2, 7);
			} else if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [5]) {
				return Random.Range (2, 8);
			} else if (floorText <= TechMgr.Datastore.GameDb.LevelUpPoint [TechMgr.Datastore.GameDb.endlessABTestType1] [6]) {
				return Random.Range (2, 9);
			} else {
				return Random.Range (2, 9);
			}
		}
	}
}
