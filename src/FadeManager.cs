/*
 * Changes scenes behind a black fade. Instance is the one FadeManager, created at first use on an
 * object that DontDestroyOnLoad keeps. LoadLevel darkens its full-screen black Image over the
 * interval, loads the scene, then clears the Image over the same interval.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class FadeManager : MonoBehaviour {

    private static FadeManager instance;

    private Image FadeImg;          //画面全体を覆う黒いImage
    private string NextScene;       //次のシーン名
    private float FadeInterval;     //暗転にかける秒数


    //最初に使われたときに作る
    public static FadeManager Instance {
        get {
            // A destroyed instance compares equal to null, so a new one is made after a reset.
            if (instance == null) {
                GameObject FadeObj = new GameObject("FadeManager");
                DontDestroyOnLoad(FadeObj);
                instance = FadeObj.AddComponent<FadeManager>();
                instance.FadeImg = FadeObj.AddComponent<Image>();
                instance.FadeImg.color = new Color(0, 0, 0, 0);
            }
            return instance;
        }
    }


    //フェードしてシーン移動
    public void LoadLevel(string scene, float interval) {
        NextScene = scene;
        FadeInterval = interval;
        StartCoroutine("TransScene");
    }


    private IEnumerator TransScene() {
        //暗くする
        for (float time = 0; time < FadeInterval; time += Time.deltaTime) {
            FadeImg.color = new Color(0, 0, 0, time / FadeInterval);
            yield return null;
        }
        FadeImg.color = Color.black;

        SceneManager.LoadScene(NextScene);

        //明るくする
        for (float time = 0; time < FadeInterval; time += Time.deltaTime) {
            FadeImg.color = new Color(0, 0, 0, 1 - time / FadeInterval);
            yield return null;
        }
        FadeImg.color = new Color(0, 0, 0, 0);
    }
}
