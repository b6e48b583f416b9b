/*
 * Shows a quiz in which every answer leads to the same path. Any answer asks for a final answer,
 * in Japanese when the system language is Japanese. Key 0 confirms and ends in game over after 2.5
 * s, and any other key restores the answers and the question. NekoGetFlag is set in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageMillionaire : MonoBehaviour {
	public GameObject[] AnswerText;
	public GameObject QText;
	public GameObject[] AWrap;
	public GameObject FAWrap;
	public GameObject WrongText;

	void Start () {
		GameManager.instance.NekoGetFlag = true;
		GameObject.Find ("GameUIs").gameObject.SetActive(false);
	}

	/// <summary>
	/// key is ignored, so each answer button behaves the same.
	/// </summary>
	public void PushAnswerBtn (int key) {
		ShowFinalAnswer ();
	}

	private void ShowFinalAnswer () {
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			QText.GetComponent<Text> ().text = "ファイナルアンサー？";
		} else {
			QText.GetComponent<Text> ().text = "Final Answer？";
		}
		AWrap[0].SetActive (false);
		AWrap[1].SetActive (false);
		FAWrap.SetActive (true);
	}

	public void PushFABtn (int key) {
		if (key == 0) {
			FAWrap.SetActive(false);
			StartCoroutine ("PushAnswerCol");
		} else {
			FAWrap.SetActive (false);
			AWrap[0].SetActive (true);
			AWrap[1].SetActive (true);
			QText.GetComponent<Text> ().text = "1 + 1 = ?";
		}
	}

	private IEnumerator PushAnswerCol () {
		GameManager.instance.BtnGuardPanel.SetActive (true);
		WrongText.SetActive (true);
		yield return new WaitForSeconds (2.5f);
		// Found by name, so MillionUIs must still be active at this point.
		GameObject.Find ("MillionUIs").gameObject.SetActive(false);
		if (PlayerPrefs.GetInt ("GIM23", 0) == 0) {
			PlayerPrefs.SetInt ("GIM23", 1);
		}
		GameManager.instance.ShowGameOver (null);
	}

	public void PushNeko () {
		if (PlayerPrefs.GetInt ("GIM24", 0) == 0) {
			PlayerPrefs.SetInt ("GIM24", 1);
		}
	}
}
