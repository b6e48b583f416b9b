/*
 * Runs a stage where swords are used one at a time. UseSword activates the named sword under
 * Room0/KikiIppatsu, slides its Wrap child, and counts uses in the static SwordNum, which Start
 * resets. The fifth use raises the guard panel and hides RightBtn; after the slide it launches
 * Neko upward, disables its mask, drops it, and sets NekoGetFlag. Separately, each tap on Kaiga
 * tilts it 5 degrees until it passes a threshold and falls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageKikiIppatsu : MonoBehaviour {
	public static int SwordNum = 0;
	private GameObject Kaiga;
	private bool HassyaFlag;
	public AudioClip SwordClip;
	public AudioClip KikiClip;

	void Start () {
		SwordNum = 0;
		Kaiga = GameObject.Find ("Kaiga").gameObject;
		Kaiga.GetComponent<Button> ().onClick.AddListener (delegate() {
			MoveKaiga();
		});
	}

	private void MoveKaiga () {
		StartCoroutine("KaigaRota");
	}

	private IEnumerator KaigaRota () {
		iTween.ShakeRotation (Kaiga, iTween.Hash ("z", 10, "time", 0.1f));
		yield return new WaitForSeconds (0.15f);
		Kaiga.transform.Rotate (new Vector3 (0, 0, 5f));
		Debug.Log (Kaiga.transform.rotation.z);
		// This reads the quaternion z, not an angle. From an unrotated start at 5 degrees per tap,
		// five taps give sin(12.5°) ≈ 0.216 and six give sin(15°) ≈ 0.259, so the sixth tap
		// passes.
		if (Kaiga.transform.rotation.z >= 0.25f) {
			Kaiga.GetComponent<Button> ().enabled = false;
			iTween.MoveTo (Kaiga, iTween.Hash ("y", 0f,"time", 1f));
		}
	}

	public IEnumerator UseSword (string SwordName) {
		GameObject SWrap = transform.FindChild ("Room0/KikiIppatsu/" + SwordName).gameObject;
		SWrap.SetActive (true);
		GameObject SW = SWrap.transform.FindChild ("Wrap").gameObject;
		SwordNum++;

		if (SwordNum == 5) {
			GameManager.instance.BtnGuardPanel.SetActive(true);
			GameObject.Find ("RightBtn").gameObject.SetActive (false);
		}

		yield return new WaitForSeconds (1f);
		// Sword0 to Sword2 slide right with small vertical offsets and Sword3 and Sword4 slide
		// left; any other name moves nothing but has already been counted.
		switch (SwordName) {
		case "Sword0":
			iTween.MoveBy (SW, iTween.Hash ("x", 0.5f, "y", -0.05f, "time", 1f));
			break;
		case "Sword1":
			iTween.MoveBy (SW, iTween.Hash ("x", 0.5f, "y", 0.1f, "time", 1f));
			break;
		case "Sword2":
			iTween.MoveBy (SW, iTween.Hash ("x", 0.5f, "y", 0.05f, "time", 1f));
			break;
		case "Sword3":
			iTween.MoveBy (SW, iTween.Hash ("x", -0.5f, "time", 1f));
			break;
		case "Sword4":
			iTween.MoveBy (SW, iTween.Hash ("x", -0.5f, "time", 1f));
			break;
		}
		yield return new WaitForSeconds (0.7f);
			GetComponent<AudioSource> ().PlayOneShot (SwordClip);

		// HassyaFlag lets the launch run at most once per instance.
		if (SwordNum == 5 && HassyaFlag == false) {
			HassyaFlag = true;
			yield return new WaitForSeconds (2f);
			GameObject Neko = GameObject.Find ("Neko").gameObject;
			GameObject NekoMask = GameObject.Find ("NekoMask").gameObject;
			iTween.MoveTo (Neko, iTween.Hash ("y", 7f, "time", 0.7f));
			GetComponent<AudioSource> ().PlayOneShot (KikiClip);
			yield return new WaitForSeconds (2f);
			NekoMask.GetComponent<RectMask2D> ().enabled = false;
			iTween.MoveTo (Neko, iTween.Hash ("y", -2.7f,"time", 2f));

			if (PlayerPrefs.GetInt ("GIM11", 0) == 0) {
				PlayerPrefs.SetInt ("GIM11", 1);
			}
			GameManager.instance.BtnGuardPanel.SetActive(false);
			GameManager.instance.NekoGetFlag = true;
		}
	}
}
