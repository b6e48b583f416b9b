/*
 * Resets the static MahousekiInNum to 0 each time the stage starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageGacha : MonoBehaviour {
	public static int MahousekiInNum = 0;

	void Start () {
		MahousekiInNum = 0;
	}
}
