/*
 * Controls a stage where a red button raises or lowers two crane objects, OriFront and OriBack,
 * with iTween. CupRedBtn shows the cup and sets CupFlag. That flag blocks direct presses and
 * changes what TekkyuRedBtn does. With the cup in place, TekkyuAnim presses the button once, the
 * cranes rise and the cat flag is set. Without it, the button is pressed, TekkyuAnim rolls, the
 * cranes come down on PlayerOri and the game ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class StageOri : MonoBehaviour
{
    public GameObject RedBtn;
    public Sprite[] RedBtnSpr;
    public GameObject OriFront;
    public GameObject OriBack;

    public GameObject TekkyuAnim;
    public GameObject CupItem;
    bool CupFlag;
    public GameObject PlayerOri;
    public AudioClip RedBtnClip;

    void Start()
    {
    }

    void Update()
    {
    }

    public void PushRedBtn(int key)
    {
        // Once the cup is placed, manual presses are ignored, so the button stays as TekkyuRedBtn
        // left it.
        if (CupFlag) {
            return;
        }

        // key 0 presses the button, showing sprite 1 and raising the cranes; any other key
        // releases it, showing sprite 0 and lowering them.
        if (key == 0)
        {
            RedBtn.GetComponent<Image>().sprite = RedBtnSpr[1];

            // 折り鶴上がる
            iTween.MoveTo(OriFront, iTween.Hash("y", 7, "time", 1f, "delay", 0.01f));
            iTween.MoveTo(OriBack, iTween.Hash("y", 6.8f, "time", 1f, "delay", 0.01f));
            GetComponent<AudioSource>().PlayOneShot(RedBtnClip);

        }
        else
        {
            RedBtn.GetComponent<Image>().sprite = RedBtnSpr[0];

            // 折り鶴下がる
            iTween.MoveTo(OriFront, iTween.Hash("y", 0.2f, "time", 1f, "delay", 0.01f));
            iTween.MoveTo(OriBack, iTween.Hash("y", 0f, "time", 1f, "delay", 0.01f));
            GetComponent<AudioSource>().PlayOneShot(RedBtnClip);
        }
    }

    public IEnumerator TekkyuRedBtn()
    {
        if (CupFlag)
        {
            TekkyuAnim.SetActive(true);
            TekkyuAnim.GetComponent<Animator>().SetBool("OnCup", true);

            yield return new WaitForSeconds(1f);

            GameObject CupRB = GameObject.Find("RedBtn").gameObject;
            CupRB.GetComponent<Image>().sprite = RedBtnSpr[1];

            GetComponent<AudioSource>().PlayOneShot(RedBtnClip);
            // Shifts CupItem down 0.05 in world y as the button goes down.
            CupItem.transform.position += new Vector3(0f, -0.05f, 0f);

            // 折り鶴上がる
            iTween.MoveTo(OriFront, iTween.Hash("y", 7, "time", 1f, "delay", 0.01f));
            iTween.MoveTo(OriBack, iTween.Hash("y", 6.8f, "time", 1f, "delay", 0.01f));

            if (PlayerPrefs.GetInt("GIM9") == 0)
            {
                PlayerPrefs.SetInt("GIM9", 1);
            }

            GameManager.instance.NekoGetFlag = true;    // ネコ入手
            // yield break ends the coroutine here, so the cup branch skips the guard panel,
            // PlayerOri and ShowGameOver below.
            yield break;    // 警察ナシ
        }

        // Without the cup: 1.5 s, then press and raise; 1 s later PlayerOri appears; 1 s later
        // Roll; 1 s later release and lower; 3 s later cleanup. That is 7.5 s before ShowGameOver.
        GameManager.instance.BtnGuardPanel.SetActive(true);
        TekkyuAnim.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        GameObject RB = GameObject.Find("RedBtn").gameObject;
        RB.GetComponent<Image>().sprite = RedBtnSpr[1];

        GetComponent<AudioSource>().PlayOneShot(RedBtnClip);

        // 折り鶴上がる
        iTween.MoveTo(OriFront, iTween.Hash("y", 7, "time", 1f, "delay", 0.01f));
        iTween.MoveTo(OriBack, iTween.Hash("y", 6.8f, "time", 1f, "delay", 0.01f));

        yield return new WaitForSeconds(1f);
        PlayerOri.SetActive(true);
        yield return new WaitForSeconds(1f);

        TekkyuAnim.GetComponent<Animator>().SetTrigger("Roll");
        yield return new WaitForSeconds(1f);

        RB.GetComponent<Image>().sprite = RedBtnSpr[0];
        GetComponent<AudioSource>().PlayOneShot(RedBtnClip);
        // 折り鶴下がる
        iTween.MoveTo(OriFront, iTween.Hash("y", 0.2f, "time", 1f, "delay", 0.01f));
        iTween.MoveTo(OriBack, iTween.Hash("y", 0f, "time", 1f, "delay", 0.01f));
        yield return new WaitForSeconds(3f);

        PlayerOri.SetActive(false);
        // Neko must be active here for GameObject.Find to return it.
        GameObject.Find("Neko").gameObject.SetActive(false);

        if (PlayerPrefs.GetInt("GIM8") == 0)
        {
            PlayerPrefs.SetInt("GIM8", 1);
        }

        GameManager.instance.ShowGameOver(null);
    }

    public IEnumerator CupRedBtn()
    {
        // CupFlag must be set before TekkyuRedBtn runs for the cup branch to be taken.
        CupItem.SetActive(true);
        CupFlag = true;

        yield return new WaitForSeconds(0.1f);
    }
}
