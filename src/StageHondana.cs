/*
 * Runs a timed coroutine, started through StartCoroutine, that blocks buttons with the guard
 * panel, swaps in the CorrectBooks children on both shelf halves, then plays a sound while shaking
 * and animating them, before unblocking input and setting saved and GameManager flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageHondana : MonoBehaviour {
	public GameObject Books;
	public AudioClip Gogogo;

	void Start () {
		
	}

	public IEnumerator OpenHondana () {
		// The panel stays active through both waits, about 4.5 seconds in total.
		GameManager.instance.BtnGuardPanel.SetActive(true);
		GameObject HondanaLeft = GameObject.Find ("HondanaLeft").gameObject;
		GameObject HondanaRight = GameObject.Find ("HondanaRight").gameObject;
		Books.SetActive (false);
		HondanaLeft.transform.FindChild ("CorrectBooks").gameObject.SetActive (true);
		HondanaRight.transform.FindChild ("CorrectBooks").gameObject.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		GetComponent<AudioSource> ().PlayOneShot (Gogogo);
		// The 3-second shake matches the wait below, so input returns when it ends.
		iTween.ShakePosition (HondanaLeft, iTween.Hash ("x", 0.02f, "y", 0.02f, "time", 3f));
		iTween.ShakePosition (HondanaRight, iTween.Hash ("x", 0.02f, "y", 0.02f, "time", 3f));
		HondanaLeft.GetComponent<Animator> ().SetTrigger ("Move");
		HondanaRight.GetComponent<Animator> ().SetTrigger ("Move");
		yield return new WaitForSeconds (3f);
		GameManager.instance.BtnGuardPanel.SetActive(false);
		// Only the first completion writes 1; later runs leave it unchanged.
		if (PlayerPrefs.GetInt ("GIM10", 0) == 0) {
			PlayerPrefs.SetInt ("GIM10", 1);
		}
		GameManager.instance.NekoGetFlag = true;
	}

}
