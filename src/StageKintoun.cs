/*
 * Holds two timed outcomes that both block input with the guard panel. RideKintoun hides GameUIs
 * and raises Kintoun into view, then sets NekoGetFlag and calls GameManager.instance.PushNeko.
 * BatdeKamidana swings PlayerBat against Kamidana and ends in game over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageKintoun : MonoBehaviour {
	public GameObject PlayerBat;
	public Sprite[] PlayerBatSpr;
	public GameObject Kamidana;
	public GameObject[] Tsubo;
	public GameObject Kintoun;
	public AudioClip BanClip;

	void Start () {
	}

	private IEnumerator RideKintoun () {
		GameManager.instance.BtnGuardPanel.SetActive(true);
		GameObject.Find ("GameUIs").gameObject.SetActive(false);
		Kintoun.SetActive (true);
		yield return new WaitForSeconds (1f);
		iTween.MoveTo (Kintoun, iTween.Hash ("y",0.6f,"EaseType", "easeInOutQuad","time", 1.5f));
		yield return new WaitForSeconds (3f);
		GameManager.instance.NekoGetFlag = true;
		GameManager.instance.BtnGuardPanel.SetActive(false);
		if (PlayerPrefs.GetInt ("GIM16", 0) == 0) {
			PlayerPrefs.SetInt ("GIM16", 1);
		}
		Kintoun.SetActive (false);
		GameManager.instance.PushNeko();
	}

	private IEnumerator BatdeKamidana () {
		GameManager.instance.BtnGuardPanel.SetActive(true);
		PlayerBat.SetActive (true);
		// Six half-second steps alternate: even i shows PlayerBatSpr[0], and odd i plays the hit
		// sound, shows PlayerBatSpr[1] and shakes Kamidana, which gives three hits.
		for (int i = 0; i < 6; i++) {
			yield return new WaitForSeconds (0.5f);
			if (i % 2 == 0) {
				PlayerBat.GetComponent<Image> ().sprite = PlayerBatSpr [0];
			} else {
				GetComponent<AudioSource> ().PlayOneShot (BanClip);
				PlayerBat.GetComponent<Image> ().sprite = PlayerBatSpr [1];
				iTween.ShakePosition (Kamidana, iTween.Hash ("x",0.05f, "y", 0.1f, "time", 0.1f));
			}
			// Resizes the Image to the sprite just assigned on each step.
			PlayerBat.GetComponent<Image> ().SetNativeSize ();
		}
		Kamidana.GetComponent<Animator> ().SetTrigger ("FallTsubo");
		yield return new WaitForSeconds (3f);
		if (PlayerPrefs.GetInt ("GIM15", 0) == 0) {
			PlayerPrefs.SetInt ("GIM15", 1);
		}
		PlayerBat.SetActive (false);
		GameManager.instance.ShowGameOver (null);
	}
}
