/*
 * Plays the ending scene. Two coroutines run side by side: one loops the sixteen-letter
 * congratulation animation, and the other drops 200 confetti pieces. The title button and thanks
 * text appear after 6 s, and that button fades back to the Title scene.
 */
using UnityEngine;
using System.Collections;

public class Ending : MonoBehaviour {

    public GameObject CongratuText;
    public GameObject TitleBtn;
    public GameObject ThankText;
    public GameObject Kami;

    // Use this for initialization
    void Start () {
        StartCoroutine("MoveCongratu");//FlashしながらCongraturationを動かす
        StartCoroutine("Confetti");//紙吹雪を作る

        Invoke("ShowTitleBtn", 6.0f);
    }




    //FlashしながらCongraturationを動かす
    private IEnumerator MoveCongratu() {
        yield return new WaitForSeconds(1.5f);

        CongratuText.SetActive(true);
        yield return new WaitForSeconds(1.5f);

        for (int i = 0; i < 16; i++) {
            // The letters are children named "0" to "15", so the loop index builds each name;
            // triggering them 0.1 s apart spreads the move over 1.6 s.
            GameObject W = CongratuText.transform.FindChild(i + string.Empty).gameObject;
            W.GetComponent<Animator>().SetTrigger("1WordMove");
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < 16; i++) {
            GameObject W = CongratuText.transform.FindChild(i + string.Empty).gameObject;
            W.GetComponent<Animator>().SetTrigger("Flash");
            yield return new WaitForSeconds(0.02f);
        }

        //最初からループ
        yield return new WaitForSeconds(1.0f);
        // Restarting itself makes the loop. Each pass takes about 6.4 s (1.5+1.5+1.6+0.5+0.32+1.0)
        // and reactivates CongratuText, which is already active.
        StartCoroutine("MoveCongratu");

    }



    //Congratu文字から紙吹雪を作る
    public IEnumerator Confetti() {
        yield return new WaitForSeconds(1.0f);

        for (int i = 0; i < 200; i++) {
            GameObject kami = Instantiate(Kami);
            kami.transform.parent = transform;
            // Integer Random.Range excludes its max, so x runs from -3 to 5. At 0.05 s apart, the
            // 200 pieces take about 10 s to spawn.
            kami.transform.position = new Vector3(Random.Range(-3, 6), 6, 0);
            yield return new WaitForSeconds(0.05f);
        }
    }




    private void ShowTitleBtn() {
        TitleBtn.SetActive(true);
        ThankText.SetActive(true);
    }


    public void PushTitleBtn() {
        FadeManager.Instance.LoadLevel("Title", 0.3f);
    }

}
