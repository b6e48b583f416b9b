/*
 * Runs a crane stage. Inserting a coin plays the crane: the first play uses the Crane1 trigger and
 * later plays use Crane2. Each play parents InNeko to Arm so it moves with the claw, then returns
 * it to CraneObj and drops it toward CraneBottomPos. After exactly two plays, taps nudge InNeko
 * sideways; the tap that counts to 5 starts NekoFall, and the next counted tap starts BreakCrane
 * and game over. A fake coin skips play and goes straight to BreakCrane, and PlayCraneNum and
 * TapCraneNum are shared between these coroutines and TapCrane.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageCrane : MonoBehaviour {
	public GameObject CraneObj;
	public GameObject InNeko;
	public GameObject Arm;
	public GameObject CraneBottomPos;
	public GameObject CraneBreakObj;
	public GameObject Police;
	public GameObject Neko;
	public AudioClip BanClip;
	public AudioClip BombClip;
	private int PlayCraneNum;
	private int TapCraneNum;

	void Start () {
	}

	private IEnumerator PlayCrane () {
		if (PlayCraneNum == 0) {
			PlayCraneNum++;
			CraneObj.GetComponent<Animator> ().SetTrigger ("Crane1");
			yield return new WaitForSeconds (2f);
			// Reparenting to Arm makes InNeko follow the claw animation until it is handed back to
			// CraneObj below.
			InNeko.transform.parent = Arm.transform;
			yield return new WaitForSeconds (1.4f);
		} else {
			PlayCraneNum++;
			CraneObj.GetComponent<Animator> ().SetTrigger ("Crane2");
			yield return new WaitForSeconds (2f);
			InNeko.transform.parent = Arm.transform;
			yield return new WaitForSeconds (1.7f);
		}
		InNeko.transform.parent = CraneObj.transform;
		iTween.MoveTo (InNeko, iTween.Hash ("y", CraneBottomPos.transform.position.y, "time", 1f));
		// In a UI hierarchy index 0 is drawn first, which places InNeko behind its siblings.
		InNeko.transform.SetSiblingIndex (0);
		yield return new WaitForSeconds (1.3f);
		GameManager.instance.BtnGuardPanel.SetActive(false);
	}

	public void TapCrane () {
		GetComponent<AudioSource> ().PlayOneShot (BanClip);
		iTween.ShakePosition (CraneObj, iTween.Hash ("x", 0.1f, "y", 0.1f, "time", 0.1f));
		// Counting happens only after exactly two plays and stops once TapCraneNum passes 5, so it
		// tops out at 6, each counted tap moving InNeko 0.02 left and turning it 2 degrees.
		if (PlayCraneNum == 2 && TapCraneNum <= 5) {
			TapCraneNum++;
			InNeko.transform.position += new Vector3 (-0.02f, 0, 0);
			InNeko.transform.Rotate (new Vector3 (0, 0, 2f));
		}
		if (TapCraneNum == 5) {
			StartCoroutine ("NekoFall");
		}
		if (TapCraneNum == 6) {
			if (PlayerPrefs.GetInt ("GIM30", 0) == 0) {
				PlayerPrefs.SetInt ("GIM30", 1);
			}
			StartCoroutine ("BreakCrane");
		}
	}

	private IEnumerator NekoFall () {
		InNeko.SetActive (false);
		CraneObj.GetComponent<Animator> ().SetTrigger ("FallNeko");
		yield return new WaitForSeconds (3.5f);
		GameManager.instance.NekoGetFlag = true;
	}

	private IEnumerator BreakCrane () {
		GameManager.instance.BtnGuardPanel.SetActive(true);
		Neko.SetActive (false);
		iTween.ShakePosition (CraneObj, iTween.Hash ("x", 0.1f, "y", 0.1f, "time", 1f));
		CraneBreakObj.SetActive (true);
		GetComponent<AudioSource> ().PlayOneShot (BombClip);
		yield return new WaitForSeconds (2f);
		Police.SetActive (true);
		iTween.MoveTo (Police, iTween.Hash("x", 0.5f,"time", 1f));
		yield return new WaitForSeconds (2f);
		Police.SetActive (false);
		// Game over follows about 4 s after the break, once the Police has entered and left; the
		// guard panel stays raised.
		GameManager.instance.ShowGameOver (null);
	}

	private IEnumerator InsertCoin () {
		GameManager.instance.BtnGuardPanel.SetActive(true);
		CraneObj.GetComponent<Animator> ().SetTrigger ("InsertCoin");
		yield return new WaitForSeconds (2f);
		StartCoroutine ("PlayCrane");
	}

	private IEnumerator InsertFakeCoin () {
		GameManager.instance.BtnGuardPanel.SetActive(true);
		CraneObj.GetComponent<Animator> ().SetTrigger ("InsertCoin");
		// Runs the same coin animation as InsertCoin but waits a second longer, then breaks the
		// crane instead of playing.
		yield return new WaitForSeconds (3f);
		if (PlayerPrefs.GetInt ("GIM29", 0) == 0) {
			PlayerPrefs.SetInt ("GIM29", 1);
		}
		StartCoroutine ("BreakCrane");
	}

	public void PushNeko () {
		if (PlayerPrefs.GetInt ("GIM31", 0) == 0) {
			PlayerPrefs.SetInt ("GIM31", 1);
		}
	}
}
