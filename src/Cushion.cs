/*
 * Slides the cushion 0.6 units left over one second on the first tap only, because MoveFlag is
 * never reset.
 */
using UnityEngine;

public class Cushion : MonoBehaviour {

    private bool MoveFlag;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}




    public void PushMe() {
        if (!MoveFlag) {
            iTween.MoveBy(gameObject, iTween.Hash("x", -0.6f, "time", 1.0f));
            MoveFlag = true;
        }
    }


}
