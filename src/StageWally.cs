/*
 * Start sets GameManager's NekoGetFlag; PushNeko stores GIM18 as 1 while it reads 0.
 */
using UnityEngine;

public class StageWally : MonoBehaviour {

	void Start () {
		GameManager.instance.NekoGetFlag = true;
	}

	public void PushNeko () {
		if (PlayerPrefs.GetInt ("GIM18", 0) == 0) {
			PlayerPrefs.SetInt ("GIM18", 1);
		}
	}
}
