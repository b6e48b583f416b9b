/*
 * Tapping lifts the object 0.8 units over 0.5 s, holds it, then drops it back; TapFlag ignores
 * taps until the whole cycle ends.
 */
using UnityEngine;
using System.Collections;

public class LightTop : MonoBehaviour {

    private bool TapFlag;

    // Use this for initialization
    void Start () {
	
	}
	
	

    public void PushMe() {
        if (!TapFlag) {
            TapFlag = true;
            StartCoroutine("MoveMe");
        }
    }


    private IEnumerator MoveMe() {
        iTween.MoveBy(gameObject, iTween.Hash("y", 0.8f, "time", 0.5f));
        // 0.5 s of this wait is the rise, leaving 0.5 s at the top.
        yield return new WaitForSeconds(1.0f);
        iTween.MoveBy(gameObject, iTween.Hash("y", -0.8f, "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        TapFlag = false;
    }

}
