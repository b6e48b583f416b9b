/*
 * Handles a stage where pressing Kaiga twice reveals two chalk pieces, ChalkInCup plays the white
 * cup and hands over ChalkWhite, and Shoukan shows the Mahoujin. With key White, Shoukan waits 5.5
 * s and grants the cat. With any other key, it swaps ShoukanChalk to the red sprite, fires the
 * Mahoujin trigger of that name and ends in a game over after 9 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class StageShoukan : MonoBehaviour
{
    public GameObject Mahoujin;
    public GameObject CupWhite;

    public GameObject Kaiga;
    int KaigaPushNum;
    public GameObject[] Chalk;
    public GameObject ShoukanChalk;
    public Sprite ChalkRed;

    void Start()
    {
    }

    /// <summary>
    /// key is both the branch test and the Animator trigger name, so the non-white path needs a
    /// trigger spelled exactly like key.
    /// </summary>
    IEnumerator Shoukan(string key) // key=Red or White
    {
        GameManager.instance.BtnGuardPanel.SetActive(true);

        Mahoujin.SetActive(true);

        if(key == "White"){
            yield return new WaitForSeconds(5.5f);
        
            if (PlayerPrefs.GetInt("GIM22") == 0)
            {
                PlayerPrefs.SetInt("GIM22", 1);
            }

            // Only the white path lowers the guard panel; the other path ends in ShowGameOver
            // instead.
            GameManager.instance.BtnGuardPanel.SetActive(false);
            GameManager.instance.NekoGetFlag = true;    // ネコ入手
        }else{

            ShoukanChalk.GetComponent<Image>().sprite = ChalkRed;
            Mahoujin.GetComponent<Animator>().SetTrigger(key);
            yield return new WaitForSeconds(9f);

            GameObject MahoujinObj = GameObject.Find("Mahoujin").gameObject;
            MahoujinObj.SetActive(false);
            if (PlayerPrefs.GetInt("GIM21") == 0)
            {
                PlayerPrefs.SetInt("GIM21", 1);
            }

            GameManager.instance.ShowGameOver(null);
        }
    }

    IEnumerator ChalkInCup()
    {
        GameManager.instance.BtnGuardPanel.SetActive(true);
        CupWhite.GetComponent<Animator>().SetTrigger("CupIn");

        yield return new WaitForSeconds(4f);

        // The item is added only after the 4 s cup animation has played.
        GameManager.instance.PushItem("ChalkWhite");
        GameManager.instance.BtnGuardPanel.SetActive(false);
    }

    public void PushKaiga()
    {
        // The button is disabled for 0.5 s per press, so a quick double tap cannot skip a step;
        // Invoke re-enables it by method name.
        Kaiga.GetComponent<Button>().enabled = false;
        // The first press shows Chalk[1] and the second shows Chalk[0]; from the third press on,
        // KaigaPushNum stays 2 and only the re-enable runs.
        if (KaigaPushNum == 0)
        {
            Kaiga.GetComponent<Animator>().SetTrigger("Down");
            Chalk[1].SetActive(true);
            KaigaPushNum++;
        }
        else if (KaigaPushNum == 1)
        {
            Kaiga.GetComponent<Animator>().SetTrigger("MoreDown");
            Chalk[0].SetActive(true);
            KaigaPushNum++;
        }
        Invoke("PushOKKaiga",0.5f);
    }

    void PushOKKaiga(){
        Kaiga.GetComponent<Button>().enabled = true;
    }
}
