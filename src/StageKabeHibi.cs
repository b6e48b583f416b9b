/*
 * PushChest shows ChestDoor. HasamiHimo plays the Cut animation on ChestDoorBtn, then after 1.5 s
 * enables its Button and lowers the guard panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageKabeHibi : MonoBehaviour {
	 	public GameObject ChestDoorBtn;
	public GameObject ChestDoor;

	public void PushChest () {
		ChestDoor.SetActive (true);
	}

	private IEnumerator HasamiHimo () {
		GameManager.instance.BtnGuardPanel.SetActive(true);
		ChestDoorBtn.GetComponent<Animator> ().SetTrigger ("Cut");
		yield return new WaitForSeconds (1.5f);
		ChestDoorBtn.GetComponent<Button> ().enabled = true;
		GameManager.instance.BtnGuardPanel.SetActive(false);
	}
}
