/*
 * Tells GameManager which scene object a dragged item slot overlaps.
 */
using UnityEngine;

public class ItemListManager : MonoBehaviour {


    // Use this for initialization
    void Start() {

    }



    //リストに当たってる処理
    private void OnTriggerStay2D(Collider2D col) {
        // Runs every physics step while touching.
        GameManager.instance.UseToItem = col.name;
    }


    //リストから離れた処理
    private void OnTriggerExit2D(Collider2D col) {
        // With StageNum 6, the target name is kept after leaving.
        if (GameManager.StageNum != 6) {//ドライバーを使うのはここで初期化されたくない
            GameManager.instance.UseToItem = null;
        }
    }
}
