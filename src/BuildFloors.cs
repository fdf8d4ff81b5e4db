/*
 * Builds one level's stack of floors from the Tuner level table, one floor per FloorList entry,
 * and then hands their cups to the glass ball. Start launches the Tune coroutine. Tune places each
 * floor at the builder's current position, moves it out to the builder's parent, and moves the
 * builder 5.4 units along its local y before the next floor (twice for type 6). Every entry but
 * the last uses FloorPrefab indexed by its FloorType, and the last uses a cocktail prefab chosen
 * by level number. After the loop it toggles the fade image, gives the reversed cup array to
 * GlassBall, and only then asks Tuner to apply cup speed and size.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BuildFloors : MonoBehaviour {
	public static BuildFloors instance;

	public GameObject TheGlassBall;
	/// <summary>
	/// Its text is overwritten with the level's specialName in Tune. Any non-empty value switches
	/// SpecialImage on, and the exact text "Narrow Glass" selects a different image offset.
	/// </summary>
	public GameObject SpecialText;
	public GameObject SpecialImage;

	//槽建制結束後用來生成圓球的陣列，將槽按順序陳列進來
	GameObject[] FloorCupList;

	// 放置在每個板子上的數字，依關卡盤生成
	int floorText;
	void Start () {
		//指向自己
		instance = this;

		// 這時執行
		StartCoroutine (Tune ());
	}
	/// <summary>
	/// 這個的工作是生成盤
	/// </summary>
	/// <returns>The tune.</returns>
	IEnumerator Tune() {
        // This is an index into CocktailFloorPrefab. It stays 0 for any GameLevel above 29,
        // because none of the level bands below match.
        int cocktailType = 0;

        // 開始動作得等到這Frame結束才執行
        yield return new WaitForEndOfFrame ();

		// 呼吸的文字訂為這關的特殊盤文字，這再場景端設定
		SpecialText.transform.GetComponent<Text> ().text = Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].specialName;

		// Sized to the floor count so that index i holds the cup of the i-th floor built. The
		// array is reversed at the end, so the ball reads the last-built floor first.
		FloorCupList = new GameObject[Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList.Count];

		// 這是你經過的層數，其與關卡的盤數相同
		floorText = Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList.Count - 1;


		// 依據關卡盤數開始生成盤，一個生下來再生下一個
		for (int i = 0; i < Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList.Count; i++) {

            // 分別依序從最底層開始生
            if (i == Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList.Count - 1) {

                // Levels up to 2 use prefab 0, 3–11 use prefab 1, 12–20 use prefab 2 and 21–29 use
                // prefab 3. For example, level 15 fails the first two tests and takes 2.
                if(TechMgr.Datastore.GameDb.GameLevel <= 2)
                {
                    cocktailType = 0;
                }
                else if(TechMgr.Datastore.GameDb.GameLevel <= 11)
                {
                    cocktailType = 1;
                }
                else if (TechMgr.Datastore.GameDb.GameLevel <= 20)
                {
                    cocktailType = 2;
                }
                else if (TechMgr.Datastore.GameDb.GameLevel <= 29)
                {
                    cocktailType = 3;
                }

                // 生成最底層的盤，到時候圓球會停在這個盤上，也把他做成預置物
                GameObject CurrentCocktail = Instantiate (CreateLevel.instance.CocktailFloorPrefab [cocktailType], transform);

                // 如果數值有固定就依其擺放，如否則程式亂數決定左右
                if (!Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].ifRandom) {
					// Screen.width / (Screen.height / 2272f) is the screen width scaled to a
					// 2272-high reference. Subtracting the cup width and dividing by 200 maps
					// place from −100..100 onto ±half the free width. For example, a 1136×2272
					// screen and a 200-wide cup give (1136 − 200) / 200 = 4.68, so place 100 puts
					// the cup at x = 468.
					CurrentCocktail.transform.GetComponent<FloorData>().Cup.transform.localPosition = new Vector3(Tuner.instance.LevelList[TechMgr.Datastore.GameDb.GameLevel].FloorList[i].place * ((Screen.width / (Screen.height / 2272f)) - CurrentCocktail.transform.GetComponent<FloorData>().Cup.transform.GetComponent<RectTransform>().sizeDelta.x) / 200, CurrentCocktail.transform.GetComponent<FloorData>().Cup.transform.localPosition.y, CurrentCocktail.transform.GetComponent<FloorData>().Cup.transform.localPosition.z);
				}
				else {
					// Random.Range with int arguments excludes its maximum, so the random factor
					// covers −100..100 inclusive, the same span as place.
					CurrentCocktail.transform.GetComponent<FloorData>().Cup.transform.localPosition = new Vector3(Random.Range(-100, 101) * ((Screen.width / (Screen.height / 2272f)) - CurrentCocktail.transform.GetComponent<FloorData>().Cup.transform.GetComponent<RectTransform>().sizeDelta.x) / 200, CurrentCocktail.transform.GetComponent<FloorData>().Cup.transform.localPosition.y, CurrentCocktail.transform.GetComponent<FloorData>().Cup.transform.localPosition.z);
				}
				// Instantiate put the floor at the builder's position. Reparenting keeps that
				// world position, so the builder's later Translate calls leave this floor behind
				// instead of carrying it along.
				CurrentCocktail.transform.SetParent (transform.parent);
				// Each new floor is inserted at sibling index 1, which pushes earlier floors after
				// it. In UI sibling order, later-built floors therefore draw beneath earlier ones.
				CurrentCocktail.transform.SetSiblingIndex (1);

                // A type 8 SpecialObj gets y = 540 * nextFloor + 150 relative to its current
                // parent, so nextFloor 1 gives 690. It is then moved to the builder's parent at
                // sibling index 99, keeping it after the floors that are inserted at index 1.
                if (Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].FloorType == 8) {

					// 出現位置可以是亂數或是依設定的座標出現
					if (Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].specialIfRandom) {
						CurrentCocktail.transform.GetComponent<FloorData>().SpecialObj.transform.localPosition = new Vector3 (Random.Range (-100, 101) * ((Screen.width / (Screen.height / 2272f)) - CurrentCocktail.transform.GetComponent<FloorData>().Cup.transform.GetComponent<RectTransform>().sizeDelta.x) / 200, 540 * Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].nextFloor + 150, CurrentCocktail.transform.GetComponent<FloorData>().SpecialObj.transform.localPosition.z);
					} else {
						CurrentCocktail.transform.GetComponent<FloorData>().SpecialObj.transform.localPosition = new Vector3 (Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].specialPlace * ((Screen.width / (Screen.height / 2272f)) - CurrentCocktail.transform.GetComponent<FloorData>().Cup.transform.GetComponent<RectTransform>().sizeDelta.x) / 200, 540 * Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].nextFloor + 150 , CurrentCocktail.transform.GetComponent<FloorData>().SpecialObj.transform.localPosition.z);
					}
					CurrentCocktail.transform.GetComponent<FloorData> ().SpecialObj.transform.SetParent (transform.parent);
					CurrentCocktail.transform.GetComponent<FloorData> ().SpecialObj.transform.SetSiblingIndex (99);
				}
				// Type 6 only randomises its SpecialObj's x and keeps its y.
				if (Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].FloorType == 6) {
					CurrentCocktail.transform.GetComponent<FloorData> ().SpecialObj.transform.localPosition = new Vector3 (Random.Range (-100, 101) * ((Screen.width / (Screen.height / 2272f)) - CurrentCocktail.transform.GetComponent<FloorData>().Cup.transform.GetComponent<RectTransform>().sizeDelta.x) / 200, CurrentCocktail.transform.GetComponent<FloorData>().SpecialObj.transform.localPosition.y, CurrentCocktail.transform.GetComponent<FloorData>().SpecialObj.transform.localPosition.z);
				}
				transform.Translate (0, 5.4f, 0);

				// Type 6 floors take two 5.4 steps, leaving a double gap before the next floor. In
				// the other branch they also use up two floor numbers.
				if (Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].FloorType == 6) {
					transform.Translate (0, 5.4f, 0);
				}
				// 把每一個剛生下來的槽建順序存起來供圓球建制
				FloorCupList[i] = CurrentCocktail.transform.GetComponent<FloorData> ().Cup;
				
				if (i != Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList.Count - 1) {

					//把放在盤子上的數字填進去，除了最底那盤上的
					CurrentCocktail.transform.GetComponent<FloorData>().FloorText.transform.GetComponent<Text>().text = string.Format("{0}", floorText);

					// 這個數字每次減去1，直到最底部前的所有盤為止
					floorText -= 1;
					if (Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].FloorType == 6) {
						floorText -= 1;
					}
				}
			} else {

                // 開始生中間用的盤，這就不在限制只有鳳梨盤，要生甚麼盤，都由關卡決定
				GameObject CurrentFloor = Instantiate (CreateLevel.instance.FloorPrefab [Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].FloorType], transform);

				// 只有第一次生成時才執行
				if (i == 1) {
                    // 有設定特殊盤標字就把他打開
					if (SpecialText.transform.GetComponent<Text> ().text != ""){
						SpecialImage.SetActive (true);
					}
					// 把特殊標字擺到盤上，隨盤移位
					SpecialText.transform.position = new Vector3 (CurrentFloor.transform.GetComponent<FloorData> ().Cup.transform.position.x, CurrentFloor.transform.GetComponent<FloorData> ().Cup.transform.position.y + 3.4f, CurrentFloor.transform.GetComponent<FloorData> ().Cup.transform.position.z);
					// The x scale is the inverse of PlayerCupSize + rubberBandingExtraSize, so a
					// sum of 1.25 gives 0.8.
					SpecialText.transform.localScale = new Vector3 (1 / (Tuner.PlayerCupSize + GameScene.rubberBandingExtraSize), 1, 1);
					// The label is parented to the cup before the cup's x is set further down, so
					// it follows that later move. This happens only for the second floor built (i
					// == 1).
					SpecialText.transform.SetParent (CurrentFloor.transform.GetComponent<FloorData> ().Cup.transform);

					// 時糊則隨字一起縮放
					if (SpecialText.transform.GetComponent<Text> ().text == "Narrow Glass") {
						// For "Narrow Glass" the image sits 0.6 right and 2.6 above the cup;
						// otherwise it sits 1.1 right and 2 above. The whole x sum is divided by
						// the scale sum, so a cup at x 0.4 with a sum of 2 gives (0.4 + 0.6) / 2 =
						// 0.5.
						SpecialImage.transform.SetParent (CurrentFloor.transform.GetComponent<FloorData> ().Cup.transform);
						SpecialImage.transform.localScale = new Vector3 (1 / (Tuner.PlayerCupSize + GameScene.rubberBandingExtraSize), 1, 1);
						SpecialImage.transform.position = new Vector3 ((CurrentFloor.transform.GetComponent<FloorData> ().Cup.transform.position.x + 0.6f) / (Tuner.PlayerCupSize + GameScene.rubberBandingExtraSize), CurrentFloor.transform.GetComponent<FloorData> ().Cup.transform.position.y + 2.6f, CurrentFloor.transform.GetComponent<FloorData> ().Cup.transform.position.z);
						// Index 0 makes the image the cup's first child, so it draws behind the
						// cup's other children.
						SpecialImage.transform.SetSiblingIndex (0);
					} else {
						SpecialImage.transform.SetParent (CurrentFloor.transform.GetComponent<FloorData> ().Cup.transform);
						SpecialImage.transform.localScale = new Vector3 (1 / (Tuner.PlayerCupSize + GameScene.rubberBandingExtraSize), 1, 1);
						SpecialImage.transform.position = new Vector3 ((CurrentFloor.transform.GetComponent<FloorData> ().Cup.transform.position.x + 1.1f) / (Tuner.PlayerCupSize + GameScene.rubberBandingExtraSize), CurrentFloor.transform.GetComponent<FloorData> ().Cup.transform.position.y + 2f, CurrentFloor.transform.GetComponent<FloorData> ().Cup.transform.position.z);
						SpecialImage.transform.SetSiblingIndex (0);
					}
				}
				// 生位置由關卡表決定
				if (!Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].ifRandom) {
					CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.localPosition = new Vector3(Tuner.instance.LevelList[TechMgr.Datastore.GameDb.GameLevel].FloorList[i].place * ((Screen.width / (Screen.height / 2272f)) - CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.GetComponent<RectTransform>().sizeDelta.x) / 200, CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.localPosition.y, CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.localPosition.z);
				}
				else {
					CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.localPosition = new Vector3(Random.Range(-100, 101) * ((Screen.width / (Screen.height / 2272f)) - CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.GetComponent<RectTransform>().sizeDelta.x) / 200, CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.localPosition.y, CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.localPosition.z);
				}
				CurrentFloor.transform.SetParent (transform.parent);
				CurrentFloor.transform.SetSiblingIndex (1);

                if (Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].FloorType == 8) {

					// 出現位置可以是亂數或是依設定的座標出現
					if (Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].specialIfRandom) {
						CurrentFloor.transform.GetComponent<FloorData>().SpecialObj.transform.localPosition = new Vector3 (Random.Range (-100, 101) * ((Screen.width / (Screen.height / 2272f)) - CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.GetComponent<RectTransform>().sizeDelta.x) / 200, 540 * Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].nextFloor + 150, CurrentFloor.transform.GetComponent<FloorData>().SpecialObj.transform.localPosition.z);
					} else {
						CurrentFloor.transform.GetComponent<FloorData>().SpecialObj.transform.localPosition = new Vector3 (Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].specialPlace * ((Screen.width / (Screen.height / 2272f)) - CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.GetComponent<RectTransform>().sizeDelta.x) / 200, 540 * Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].nextFloor + 150 , CurrentFloor.transform.GetComponent<FloorData>().SpecialObj.transform.localPosition.z);
					}
					CurrentFloor.transform.GetComponent<FloorData> ().SpecialObj.transform.SetParent (transform.parent);
					CurrentFloor.transform.GetComponent<FloorData> ().SpecialObj.transform.SetSiblingIndex (99);
				}
				if (Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].FloorType == 6) {
					CurrentFloor.transform.GetComponent<FloorData> ().SpecialObj.transform.localPosition = new Vector3 (Random.Range (-100, 101) * ((Screen.width / (Screen.height / 2272f)) - CurrentFloor.transform.GetComponent<FloorData>().Cup.transform.GetComponent<RectTransform>().sizeDelta.x) / 200, CurrentFloor.transform.GetComponent<FloorData>().SpecialObj.transform.localPosition.y, CurrentFloor.transform.GetComponent<FloorData>().SpecialObj.transform.localPosition.z);
				}
				// 讓下個盤相較於前一個盤往上移
				transform.Translate (0, 5.4f, 0);
				if (Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].FloorType == 6) {
					transform.Translate (0, 5.4f, 0);
				}
				// 把每一個剛生下來的槽建順序存起來供圓球建制
				FloorCupList[i] = CurrentFloor.transform.GetComponent<FloorData> ().Cup;

				// Floor numbers count down from Count − 1. With four entries and no type 6, floors
				// 0 to 2 show 3, 2 and 1. If floor 0 is type 6, it shows 3 and the next two show 1
				// and 0.
				if (i != Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList.Count - 1) {

					//把放在盤子上的數字填進去，除了最底那盤上的
					CurrentFloor.transform.GetComponent<FloorData>().FloorText.transform.GetComponent<Text>().text = string.Format("{0}", floorText);

					// 這個數字每次減去1，直到最底部前的所有盤為止
					floorText -= 1;
					if (Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList [i].FloorType == 6) {
						floorText -= 1;
					}
				}
			}
		}
		// 如果圓球夠短無須淡出則不淡出，反之則淡出
		if (Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList.Count < 4 && GameScene.ifFade) {
			// The fade image moves only when the floor count disagrees with GameScene.ifFade.
			// Fewer than 4 floors lift it to y 17.36, and 4 or more bring it to 11.36, each over
			// 0.5 s. If ifFade already matches, nothing tweens.
			GameScene.ifFade = false;
			LeanTween.moveY (GameScene.instance.FadeImage, 17.36f, 0.5f).setEase (LeanTweenType.easeInOutSine);

		} else if (Tuner.instance.LevelList [TechMgr.Datastore.GameDb.GameLevel].FloorList.Count >= 4 && !GameScene.ifFade) {
			GameScene.ifFade = true;
			LeanTween.moveY (GameScene.instance.FadeImage, 11.36f, 0.5f).setEase (LeanTweenType.easeInOutSine);
		}
		// 這時候才能把所造出來的盤依順序做為判定對象，讓圓球按此進行判定
		TheGlassBall.transform.GetComponent<GlassBall> ().CupList = FloorCupList;
		// Reversing in place puts the cup of the last floor built, the cocktail floor, at index 0
		// and the first floor's cup at the end.
		System.Array.Reverse (TheGlassBall.transform.GetComponent<GlassBall> ().CupList);
		// Cup speed and size are applied one frame after the ball receives its list, once every
		// floor has been built.
		yield return new WaitForEndOfFrame ();

		// 讓調速表執行槽移速度與大小的設定
		Tuner.instance.CupSpeed ();
		Tuner.instance.CupSize ();
	}
}
