/*
 * KikyuuDown shows DartsArrow and triggers Down on KikyuuNekoWrap after 1.2 s. 1.5 s later it sets
 * NekoGetFlag, marks GIM4 and lowers the guard panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageKikyuu : MonoBehaviour {

	public GameObject DartsArrow;
	public GameObject KikyuuNekoWrap;

	private IEnumerator KikyuuDown () {
		GameManager.instance.BtnGuardPanel.SetActive(true);
		DartsArrow.SetActive (true);
		yield return new WaitForSeconds (1.2f);
		KikyuuNekoWrap.GetComponent<Animator> ().SetTrigger ("Down");
		yield return new WaitForSeconds (1.5f);
		GameManager.instance.NekoGetFlag = true;
		if (PlayerPrefs.GetInt ("GIM4", 0) == 0) {
			PlayerPrefs.SetInt ("GIM4", 1);
		}
		GameManager.instance.BtnGuardPanel.SetActive(false);
	}
}
