/*
 * Runs a stage on a PC screen. The player cycles four digits to match a fixed code, then cycles
 * three letters to match a fixed search, then buys the Neko. After that a delivery plays and a box
 * appears, and opening the box sets GameManager.instance.NekoGetFlag. Start wires the digit and
 * letter buttons found under fixed child paths, so those paths must exist before any tap. Each
 * successful step raises GameManager.instance.BtnGuardPanel while a timed transition runs, and
 * lowers it once the next panel is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class StageAmazon : MonoBehaviour {

	public GameObject PCPanel;
	public GameObject PassMode;
	public GameObject PassOK;
	public GameObject AmazonWrap;
	public GameObject AmaSearchWrap;
	public GameObject AmaNekoPage;
	public GameObject AmaBuyNeko;
	public AudioClip KeyBoardClip;
	
	private GameObject[] PassNumText = new GameObject[4];
	private int[] PassNum = new int[4];
	/// <summary>
	/// Target digits for PassNum; the code unlocks only when all four positions match at the same
	/// time.
	/// </summary>
	private int[] PassCorrectNum = new int[] { 1, 5, 3, 0 };

	private GameObject[] SearchText = new GameObject[3];
	private int[] SearchNum = new int[3];
	/// <summary>
	/// SearchNum holds indices into this table, so each of its values stays in 0..5.
	/// </summary>
	private string[] SearchStr = new string[] { "A", "B", "C", "S","T", "U" };


	void Start () {
		for (int i = 0; i < PassNumText.Length; i++) {
			PassNumText [i] = this.transform.FindChild ("Room0/PCPanel/PCUp/PassMode/NumBg" + i + "/Num" + i).gameObject;
			// The for loop variable is shared by every closure, so without this copy each button
			// would pass the loop's final value instead of its own index.
			int n = i;
			PassNumText [i].GetComponent<Button> ().onClick.AddListener (delegate() {
				PushPassBtn (n);
			});
		}

		for (int i = 0; i < SearchText.Length; i++) {
			SearchText [i] = this.transform.FindChild ("Room0/PCPanel/PCUp/Amazon/SearchWrap/StrWrap" + i + "/Str" + i).gameObject;
			int n = i;
			SearchText [i].GetComponent<Button> ().onClick.AddListener (delegate() {
				PushSearchBtn (n);
			});
		}
	}

	public void OpenPC () {
		PCPanel.SetActive (true);
	}

	public void ClosePC () {
		PCPanel.SetActive (false);
	}

	public void PushPassBtn (int key) {
		// Each tap advances one digit and wraps it, for example 9 becomes 10 and is reset to 0.
		PassNum [key]++;
		if (PassNum [key] == 10) {
			PassNum [key] = 0;
		}
			
		PassNumText [key].GetComponent<Text> ().text = "" + PassNum [key];
		GetComponent<AudioSource> ().PlayOneShot (KeyBoardClip);

		// Returns at the first mismatch; falling through means all four digits equal 1, 5, 3, 0.
		for (int i = 0; i < PassNum.Length; i++) {
			if (PassNum [i] != PassCorrectNum [i]) {
				return;
			}
		}
		GameManager.instance.BtnGuardPanel.SetActive(true);
		PassMode.SetActive (false);
		PassOK.SetActive (true);

		// ShowAmaSearch lowers the guard panel raised above one second later.
		Invoke ("ShowAmaSearch", 1f);
	}

	private void ShowAmaSearch () {
		GameManager.instance.BtnGuardPanel.SetActive(false);
		PassOK.SetActive (false);
		AmazonWrap.SetActive (true);
	}

	public void PushSearchBtn (int key) {
		SearchNum [key]++;
		if (SearchNum [key] == SearchStr.Length) {
			SearchNum [key] = 0;
		}
		SearchText [key].GetComponent<Text> ().text = SearchStr[SearchNum [key]];
		GetComponent<AudioSource> ().PlayOneShot (KeyBoardClip);

		// Indices 2, 0, 4 select "C", "A", "T" from SearchStr; the check runs after every tap, so
		// it fires as soon as the last needed letter is set.
		if (SearchNum [0] == 2
			&& SearchNum [1] == 0
			&& SearchNum [2] == 4) {
			GameManager.instance.BtnGuardPanel.SetActive(true);
			Invoke ("ShowAmaNeko", 1f);
		}
	}

	private void ShowAmaNeko () {
		GameManager.instance.BtnGuardPanel.SetActive(false);
		AmaSearchWrap.SetActive (false);
		AmaNekoPage.SetActive (true);
	}
	 
	public void BuyNeko () {
		GetComponent<AudioSource> ().PlayOneShot (KeyBoardClip);
		StartCoroutine ("BuyNekoCol");
	}

	/// <summary>
	/// About 3 s after the purchase the PC closes and DeliMan moves in, and 2 s later the
	/// DanBallClose box becomes tappable; the guard panel blocks input the whole time.
	/// </summary>
	private IEnumerator BuyNekoCol () {
		GameManager.instance.BtnGuardPanel.SetActive(true);
		AmaNekoPage.SetActive (false);
		AmaBuyNeko.SetActive (true);
		yield return new WaitForSeconds (2f);
		PCPanel.SetActive (false);
		yield return new WaitForSeconds (1f);
		GameObject DeliMan = this.transform.FindChild ("Room0/DeliMan").gameObject;
		DeliMan.SetActive (true);
		iTween.MoveTo (DeliMan, iTween.Hash("x", -1.0f,"time", 3f));
		yield return new WaitForSeconds (2f);
		DeliMan.SetActive (false);

		GameObject DanBallClose = this.transform.FindChild ("Room0/DanBallClose").gameObject;
		DanBallClose.SetActive (true);
		DanBallClose.GetComponent<Button> ().onClick.AddListener (delegate() {
			OpenDanBall ();
		});

		// Sets the GIM14 key in PlayerPrefs on the first pass only; later passes leave it at 1.
		if (PlayerPrefs.GetInt ("GIM14", 0) == 0) {
			PlayerPrefs.SetInt ("GIM14", 1);
		}
		GameManager.instance.BtnGuardPanel.SetActive(false);
	}

	private void OpenDanBall () {
		this.transform.FindChild ("Room0/DanBallClose").gameObject.SetActive (false);
		this.transform.FindChild ("Room0/DanBallOpen").gameObject.SetActive (true);
		// Opening the box, not the purchase, is what sets NekoGetFlag.
		GameManager.instance.NekoGetFlag = true;
	}

}
