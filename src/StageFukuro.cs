/*
 * A tap on Fukuro plays a sound, lifts it 0.8 units, marks GIM0 and sets NekoGetFlag at once,
 * while PushFukuro2 fades it out and destroys it 1.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageFukuro : MonoBehaviour {

	/// <summary>
	/// Found by name in Start, so an active object named Fukuro must exist in the scene.
	/// </summary>
	private GameObject Fukuro;
	public AudioClip FukuroClip;

	void Start () {
		Fukuro = GameObject.Find ("Fukuro").gameObject;
	}

	public void PushFukuro () {
		GetComponent<AudioSource> ().PlayOneShot (FukuroClip);
		iTween.MoveBy (Fukuro, iTween.Hash ("y", 0.8f,"time", 1f));
		StartCoroutine ("PushFukuro2");

		if (PlayerPrefs.GetInt ("GIM0", 0) == 0) {
			PlayerPrefs.SetInt ("GIM0", 1);
		}
		GameManager.instance.NekoGetFlag = true;
	}

	private IEnumerator PushFukuro2 () {
		yield return new WaitForSeconds (0.5f);
		Fukuro.GetComponent<Animator> ().SetTrigger ("FadeOut");
		yield return new WaitForSeconds (1f);
		Destroy (Fukuro);
	}

}
