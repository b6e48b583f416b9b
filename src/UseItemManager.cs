/*
 * Plays out what happens when the player uses an item on a target in the current stage. Many
 * coroutines only find a stage object by name and start a named coroutine on it. Others run timed
 * sequences of their own, switching children under a path built from
 * GameManager.StageOrder[GameManager.StageNum]. Most of those sequences raise BtnGuardPanel first
 * and lower it last, and they record progress in NekoGetFlag and PlayerPrefs. Book2Space tracks
 * the bookshelf in the static SpaceBookName, which Start fills only on the "Hondana" stage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UseItemManager : MonoBehaviour {

	/// <summary>
	/// Set only on the "Hondana" stage; Book2Space looks up both the book and the slot objects
	/// among its children.
	/// </summary>
	GameObject Books;
	/// <summary>
	/// One entry per shelf slot, indexed the same as CorrectBookName. It is static, so its state is
	/// shared across instances and outlives this component.
	/// </summary>
	public static string[] SpaceBookName;
	/// <summary>
	/// The colour each slot needs. A slot counts as correct when its entry starts with this text,
	/// so "RedBooks1Item" at index 3 matches "Red".
	/// </summary>
	string[] CorrectBookName = { "Red", "Yellow", "Blue", "Red", "Yellow", "Blue" };
	public AudioClip BookClip;
	public Sprite[] RedBtnSpr;
	public Sprite Cup;

	void Start () {
		// Without this guard, Books and SpaceBookName stay unset, and Book2Space cannot run on
		// other stages.
		if (GameManager.StageOrder[GameManager.StageNum] == "Hondana") {
			Books = GameObject.Find ("Books").gameObject;
			SpaceBookName = new string[] {
				"BlueBooks0Item","YellowBooks0Item","RedBooks0Item",
				"RedBooks1Item","BlueBooks1Item","YellowBooks1Item"
			};
		}
	}

	public IEnumerator DriverWindow(){
		Debug.Log ("c");
		yield return new WaitForSeconds(1.1f);
	}

	public IEnumerator GodzillaSofa() {
		Debug.Log ("d");
		yield return new WaitForSeconds(1.1f);
	}

	public IEnumerator NekojarashiSofa(){
		GameManager.instance.BtnGuardPanel.SetActive (true);
		// The path starts with the current stage name, so the same child path resolves under
		// whichever stage is active.
		GameObject NekoJara = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/NekojaraWrap").gameObject;
		NekoJara.SetActive (true);
		// The wait lets the wrap play before Neko moves. MoveBy shifts it 0.5 down from where it
		// is, over one second.
		yield return new WaitForSeconds(1.5f);
		GameObject Neko = GameObject.Find ("Neko").gameObject;
		iTween.MoveBy (Neko, iTween.Hash ("y", -0.5f, "time", 1.0f));
		yield return new WaitForSeconds(0.3f);
		NekoJara.SetActive (false);
		// Making Neko the last sibling draws it above the other UI objects under the same parent.
		Neko.transform.SetAsLastSibling ();
		GameManager.instance.NekoGetFlag = true;
		// GIM1 is only ever raised from 0 to 1 and never cleared here.
		if(PlayerPrefs.GetInt("GIM1",0) == 0){
			PlayerPrefs.SetInt("GIM1",1);
		}
		yield return new WaitForSeconds(0.5f);
		// Buttons stay blocked until this line runs, after every wait above.
		GameManager.instance.BtnGuardPanel.SetActive (false);
	}

	public IEnumerator TakaedaHimo() {
		GameManager.instance.BtnGuardPanel.SetActive (true);
		GameObject TakaedaBou = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/TakaedaBou").gameObject;
		TakaedaBou.SetActive (true);
		GameObject TakaedaHa = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/TakaedaHa").gameObject;
		TakaedaHa.SetActive (true);
		yield return new WaitForSeconds(2.0f);
		TakaedaBou.SetActive (false);
		TakaedaHa.SetActive (false);
		// The static flag is set before Himo is hidden and KaraTarai is shown, so the cut string
		// and the empty basin change in the same frame.
		StageTarai.CutHimoFlag = true;
		transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/Himo").gameObject.SetActive (false);
		transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/KaraTarai").gameObject.SetActive (true);
		yield return new WaitForSeconds(1.0f);
		if(PlayerPrefs.GetInt("GIM6",0) == 0){
			PlayerPrefs.SetInt("GIM6",1);
		}
		GameManager.instance.BtnGuardPanel.SetActive (false);
	}

	public IEnumerator DartsArrowKikyuu() {
		StageKikyuu SK = GameObject.Find ("StageKikyuu").gameObject.GetComponent<StageKikyuu>();
		// The zero wait only makes this an iterator. KikyuuDown runs on StageKikyuu's own
		// coroutine and keeps going after this one ends.
		SK.StartCoroutine ("KikyuuDown");
		yield return new WaitForSeconds(0.0f);
	}

	public IEnumerator HasamiHimo() {
		StageKabeHibi SK = GameObject.Find ("StageKabeHibi").gameObject.GetComponent<StageKabeHibi>();
		SK.StartCoroutine ("HasamiHimo");
		yield return new WaitForSeconds(0.0f);
	}

	public IEnumerator HammerHibi() {
		GameManager.instance.BtnGuardPanel.SetActive (true);
		GameObject HM = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room1/HammerWrap").gameObject;
		HM.SetActive (true);
		yield return new WaitForSeconds(1.2f);
		GameObject WA = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room1/WallAna").gameObject;
		WA.SetActive (true);
		GameObject WH = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room1/WallHahen").gameObject;
		WH.SetActive (true);
		// The cat counts as obtained as soon as the hole and the debris appear, before the hammer
		// is hidden.
		GameManager.instance.NekoGetFlag = true;
		yield return new WaitForSeconds(1.0f);
		HM.SetActive (false);
		if(PlayerPrefs.GetInt("GIM7",0) == 0){
			PlayerPrefs.SetInt("GIM7",1);
		}
		GameManager.instance.BtnGuardPanel.SetActive (false);
	}

	public IEnumerator TsuppariBouAna() {
		StageNezuTori SN = GameObject.Find ("StageNezuTori").gameObject.GetComponent<StageNezuTori>();
		SN.StartCoroutine ("TsuppariBouAna");
		yield return new WaitForSeconds(0.0f);
	}

	/// <summary>
	/// Checks every slot index i whose digit appears in ToItem and whose entry is the empty string.
	/// For each match, it records ByItem there, shows that book at the slot object's position and
	/// plays BookClip. For example, with ToItem containing "2" and slot 2 empty, entry 2 becomes
	/// ByItem. The method returns true if any slot was filled, so the caller can tell whether the
	/// book was placed.
	/// </summary>
	public bool Book2Space(string ByItem,string ToItem){
		bool BookIn = false;
		for (int i = 0; i < SpaceBookName.Length; i++) {
			if (ToItem.IndexOf ("" + i) >= 0 && SpaceBookName [i] == "") {
				SpaceBookName [i] = ByItem;
				GameObject MoveObj = Books.transform.FindChild (ByItem).gameObject;
				MoveObj.SetActive (true);
				MoveObj.transform.position = Books.transform.FindChild (ToItem).gameObject.transform.position;
				this.GetComponent<AudioSource> ().PlayOneShot (BookClip);
				// The recount runs after each placement. CorrectCount reaches 6 only at k = 5, and
				// only if all six entries start with their colour, so OpenHondana starts at most
				// once per placement.
				int CorrectCount = 0;
				for (int k = 0; k < CorrectBookName.Length; k++) {
					if (SpaceBookName [k].IndexOf (CorrectBookName [k]) == 0) {
						CorrectCount++;
						if (CorrectCount == CorrectBookName.Length) {
							StageHondana SH = GameObject.Find ("StageHondana").gameObject.GetComponent<StageHondana> ();
							SH.StartCoroutine ("OpenHondana");
						}
					}
				}
				BookIn = true;
			}
		}
		return BookIn;
	}

	public IEnumerator UseSword(string SwordName){
		StageKikiIppatsu SK = GameObject.Find ("StageKikiIppatsu").gameObject.GetComponent<StageKikiIppatsu>();
		// The sword name is passed through as the single argument of StageKikiIppatsu's UseSword
		// coroutine.
		SK.StartCoroutine ("UseSword",SwordName);
		yield return new WaitForSeconds(0.0f);
	}

	public IEnumerator TekkyuRedBtn() {
		StageOri SO = GameObject.Find ("StageOri").gameObject.GetComponent<StageOri> ();
		SO.StartCoroutine ("TekkyuRedBtn");
		yield return new WaitForSeconds (0.0f);
	}

	public IEnumerator CupRedBtn() {
		StageOri SO = GameObject.Find ("StageOri").gameObject.GetComponent<StageOri> ();
		SO.StartCoroutine ("CupRedBtn");
		yield return new WaitForSeconds (0.0f);
	}

	public IEnumerator CupWaterTsubomi() {
		Debug.Log ("花に水をあげた");
		// Each step waits before the next: the cup animation plays for 1.0 second, then the water
		// shows for 1.5 seconds, then the cup shows again for 1.5 seconds.
		GameObject CW = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/CupWaterAnim").gameObject;
		CW.SetActive (true);
		yield return new WaitForSeconds(1.0f);
		GameObject WT = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/Water").gameObject;
		WT.SetActive (true);
		yield return new WaitForSeconds(1.5f);
		// Swaps the animation image to the Cup sprite once the water has been poured.
		CW.GetComponent<Image> ().sprite = Cup;
		WT.SetActive (false);
		yield return new WaitForSeconds(1.5f);
		CW.SetActive (false);
		GameObject HN = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/Interiors/Kanyou/Hana").gameObject;
		// The flower under Interiors/Kanyou appears only after the cup animation has been hidden.
		HN.SetActive (true);
	}

	public IEnumerator MahousekiGacha(){
		GameManager.instance.BtnGuardPanel.SetActive (true);
		GameObject GH = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/Gacha/GachaHead").gameObject;
		GH.GetComponent<Animator> ().SetTrigger ("Gacha");
		GameObject MG = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/MahousekiGacha").gameObject;
		MG.SetActive (true);
		yield return new WaitForSeconds(1.0f);
		GameObject MN = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/Gacha/MahousekiNumText").gameObject;
		// The counter is a static on StageGacha, so it persists between uses; the label shows it
		// against 5, for example "3/5".
		StageGacha.MahousekiInNum++;
		MN.GetComponent<Text> ().text = StageGacha.MahousekiInNum + "/5";
		yield return new WaitForSeconds(0.5f);
		MG.SetActive (false);
		// The egg and cat sequence runs only when the count is exactly 5. Any further use moves
		// the count past 5 and skips it.
		if(StageGacha.MahousekiInNum == 5){
			yield return new WaitForSeconds(0.5f);
			MN.SetActive (false);
			GameObject EH = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/Gacha/EggHole").gameObject;
			EH.SetActive (true);
			yield return new WaitForSeconds(2.0f);
			GameObject EHM = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/Gacha/EggHoleMask").gameObject;
			// The mask is shown before the light and hidden after it, over a span of 0.6 seconds.
			EHM.SetActive (true);
			yield return new WaitForSeconds(1.5f);
			GameObject GL = transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/Gacha/GachaLight").gameObject;
			GL.SetActive (true);
			yield return new WaitForSeconds(0.6f);
			EHM.SetActive (false);
			transform.FindChild("Stage" + GameManager.StageOrder[GameManager.StageNum] + "/Room0/Neko").gameObject.SetActive (true);
			if(PlayerPrefs.GetInt("GIM17",0) == 0){
				PlayerPrefs.SetInt("GIM17",1);
			}
			GameManager.instance.NekoGetFlag = true;
		}
		// Reached both after the full egg sequence and when the count is below 5, so the guard is
		// lowered either way.
		GameManager.instance.BtnGuardPanel.SetActive (false);
	}

	public IEnumerator HouchoBBA() {
		StageMomo SM = GameObject.Find ("StageMomo").gameObject.GetComponent<StageMomo> ();
		SM.StartCoroutine ("HouchoBBA");
		yield return new WaitForSeconds (0.0f);
	}

	public IEnumerator TShirtBBA() {
		StageMomo SM = GameObject.Find ("StageMomo").gameObject.GetComponent<StageMomo> ();
		SM.StartCoroutine ("TShirtBBA");
		yield return new WaitForSeconds (0.0f);
	}

	public IEnumerator HouchoMomo() {
		StageMomo SM = GameObject.Find ("StageMomo").gameObject.GetComponent<StageMomo> ();
		SM.StartCoroutine ("HouchoMomo");
		yield return new WaitForSeconds (0.0f);
	}

	public IEnumerator Coin0Crane() {
		// Coin0Crane and Coin1Crane both start CoinCrane on this component, so either coin gives
		// the same InsertCoin result.
		StartCoroutine ("CoinCrane");
		yield return new WaitForSeconds (0.01f);
	}

	public IEnumerator Coin1Crane() {
		StartCoroutine ("CoinCrane");
		yield return new WaitForSeconds (0.01f);
	}

	public IEnumerator CoinCrane() {
		StageCrane SC = GameObject.Find ("StageCrane").gameObject.GetComponent<StageCrane> ();
		SC.StartCoroutine ("InsertCoin");
		yield return new WaitForSeconds (0.01f);
	}

	public IEnumerator CoinFakeCrane() {
		StageCrane SC = GameObject.Find ("StageCrane").gameObject.GetComponent<StageCrane> ();
		// Uses the same crane stage as CoinCrane but starts InsertFakeCoin instead.
		SC.StartCoroutine ("InsertFakeCoin");
		yield return new WaitForSeconds (0.01f);
	}

	public IEnumerator BatKamidana() {
		StageKintoun SK = GameObject.Find ("StageKintoun").gameObject.GetComponent<StageKintoun> ();
		SK.StartCoroutine ("BatdeKamidana");
		yield return new WaitForSeconds (0.01f);
	}

	public IEnumerator KintounKamidana() {
		StageKintoun SK = GameObject.Find ("StageKintoun").gameObject.GetComponent<StageKintoun> ();
		SK.StartCoroutine ("RideKintoun");
		yield return new WaitForSeconds (0.01f);
	}

	public IEnumerator SouganKyoLeftWindow(){
		StageSougan1 SS1 = GameObject.Find ("StageSougan").gameObject.GetComponent<StageSougan1> ();
		// ShowSouganKyo is called as a plain method here, while the mansion variant below starts
		// it as a coroutine on StageNozoki.
		SS1.ShowSouganKyo ();
		yield return new WaitForSeconds (0.0f);
	}

	public IEnumerator SouganKyoLWinMansion(){
		StageNozoki SN = GameObject.Find ("StageNozoki").gameObject.GetComponent<StageNozoki> ();
		SN.StartCoroutine ("ShowSouganKyo");
		yield return new WaitForSeconds (0.0f);
	}

	public IEnumerator ChalkRedPreMahoujin() {
		StageShoukan SS = GameObject.Find ("StageShoukan").gameObject.GetComponent<StageShoukan> ();
		// Both chalk colours share one Shoukan coroutine and pass the colour as its argument.
		SS.StartCoroutine ("Shoukan","Red");
		yield return new WaitForSeconds (0.0f);
	}

	public IEnumerator ChalkWhitePreMahoujin() {
		StageShoukan SS = GameObject.Find ("StageShoukan").gameObject.GetComponent<StageShoukan> ();
		SS.StartCoroutine ("Shoukan","White");
		yield return new WaitForSeconds (0.0f);
	}

	public IEnumerator ChalkRedCupWhite() {
		StageShoukan SS = GameObject.Find ("StageShoukan").gameObject.GetComponent<StageShoukan> ();
		// Using the red chalk on the white cup starts ChalkInCup, which takes no colour argument.
		SS.StartCoroutine ("ChalkInCup");
		yield return new WaitForSeconds (0.0f);
	}
}
