/*
 * Pages through a picture book by flick. PushDownEhon records the pointer's world position, and
 * PushUpEhon compares it on release: a drag of at least 1.5 world units to the right turns back
 * and one to the left turns forward. EhonPaging shows a brief flip frame, swaps the active
 * EhonAnimal and moves PageNum, and reaching page 6 plays a final sequence and ends in game over.
 * Start sets NekoGetFlag at once and hides ItemList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageEhon : MonoBehaviour {
	public GameObject[] EhonAnimal;
	public GameObject MekuriPage;
	public GameObject[] MekuriLeft;
	public GameObject[] MekuriRight;
	/// <summary>
	/// Index into EhonAnimal of the page on show; it starts at 3.
	/// </summary>
	private int PageNum = 3;
	private Vector3 StartPos;
	private Vector3 EndPos;
	private bool FlickFlag;
	public AudioClip MekuriClip;
	public AudioClip VerserkerClip;

	void Start () {
		GameManager.instance.NekoGetFlag = true;
		GameObject.Find ("ItemList").gameObject.SetActive(false);
	}

	public void PushDownEhon () {
		StartPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		FlickFlag = true;
	}

	public void PushUpEhon () {
		if (FlickFlag) {
			EndPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);

			Vector3 Distance = EndPos - StartPos;
			var x = Distance.x;
			if (x >= 1.5f) {
				FlickFlag = false;
				StartCoroutine ("EhonPaging", -1);
			}
			if (x <= -1.5f) {
				FlickFlag = false;
				StartCoroutine ("EhonPaging", 1);
			}
		}
	}

	public void backPa () {
		StartCoroutine ("EhonPaging", -1);
	}

	private IEnumerator EhonPaging (int key) {
		GameManager.instance.BtnGuardPanel.SetActive(true);
		// n picks the flip frame: forward uses frame PageNum and back uses PageNum - 1, so going
		// back from page 3 shows frame 2.
		int n = 0;
		if (key == -1) {
			n = key;
			// A back turn on page 0 is refused, and the guard panel is lowered before leaving.
			if (PageNum == 0) {
				GameManager.instance.BtnGuardPanel.SetActive(false);
				yield break;
			}
		}
		EhonAnimal[PageNum].SetActive (false);
		MekuriPage.SetActive (true);
		MekuriLeft [PageNum + n].SetActive (true);
		MekuriRight [PageNum + n].SetActive (true);
		yield return new WaitForSeconds (0.1f);
		MekuriLeft [PageNum + n].SetActive (false);
		MekuriRight [PageNum + n].SetActive (false);
		MekuriPage.SetActive (false);
		EhonAnimal [PageNum + key].SetActive (true);
		PageNum += key;
		GetComponent<AudioSource> ().PlayOneShot (MekuriClip);

		// On page 6 the guard panel is left raised, since the sequence ends in ShowGameOver.
		if (PageNum == 6) {
			yield return new WaitForSeconds (1f);
			GetComponent<AudioSource> ().PlayOneShot (VerserkerClip);
			iTween.MoveBy (EhonAnimal [PageNum], iTween.Hash ("y", -1f, "time", 0.5f, "EaseType", "easeOutQuad"));
			yield return new WaitForSeconds (2.5f);
			EhonAnimal [PageNum].SetActive (false);
			if (PlayerPrefs.GetInt ("GIM27", 0) == 0) {
				PlayerPrefs.SetInt ("GIM27", 1);
			}
			GameManager.instance.ShowGameOver (null);
		}else {
			GameManager.instance.BtnGuardPanel.SetActive(false);
		}
	}

	public void PushNeko () {
		if (PlayerPrefs.GetInt ("GIM28", 0) == 0) {
			PlayerPrefs.SetInt ("GIM28", 1);
		}
	}
}
