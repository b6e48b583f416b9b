/*
 * Plays three timed scenes as coroutines. Each scene raises GameManager's BtnGuardPanel first, so
 * taps are blocked while it runs. HouchoBBA moves PlayerHoucho, startles the BBA and sends it off,
 * brings in the police and ends in ShowGameOver. TShirtBBA swaps BBA for Room0/BBASentaku and
 * reveals Room0/Momo. HouchoMomo fires Momo's animation and sets the cat flag. HouchoBBA and
 * HouchoMomo each set their own PlayerPrefs key to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class StageMomo : MonoBehaviour
{
    public Sprite BBABikkuri;
    public AudioClip PoliceClip;                                                       // 警察の音
     
    private void Start()
    {
    }

    public IEnumerator HouchoBBA()
    {
        GameManager.instance.BtnGuardPanel.SetActive(true);

        // Transform.FindChild searches by path below this object, so PlayerHoucho must sit under
        // Room0 and is found even while inactive, unlike GameObject.Find.
        GameObject PH = transform.FindChild("Room0/PlayerHoucho").gameObject;
        PH.SetActive(true);
        yield return new WaitForSeconds(1f);

        // 包丁を服に刺す
        iTween.MoveBy(PH, iTween.Hash("x", 0.2f, "y", 0.3f, "time", 1f));
        yield return new WaitForSeconds(0.5f);

        // びっくりしたBBA
        GameObject BBA = GameObject.Find("BBA").gameObject;
        // SetNativeSize resizes the Image to the new sprite's pixel size, so BBABikkuri keeps its
        // own proportions.
        BBA.GetComponent<Image>().sprite = BBABikkuri;
        BBA.GetComponent<Image>().SetNativeSize();
        // The 0.2 rise over 0.1 s is undone by the matching -0.2 after the 0.1 s wait, so the hop
        // returns BBA to where it began.
        iTween.MoveBy(BBA, iTween.Hash("y", 0.2f, "time", 0.1f));
        yield return new WaitForSeconds(0.1f);
        iTween.MoveBy(BBA, iTween.Hash("y", -0.2f, "time", 0.1f));

        // BBAが逃げ
        yield return new WaitForSeconds(1.5f);
        // The negative x scale mirrors BBA before it slides 4 units along x over 1.5 s.
        BBA.transform.localScale = new Vector3(-1.1f, 1.1f, 1f);
        iTween.MoveBy(BBA, iTween.Hash("x", 4f, "time", 1.5f));

        // 警察登場
        yield return new WaitForSeconds(2f);
        GameObject PL = transform.FindChild("Room0/Police").gameObject;
        PL.SetActive(true);
        iTween.MoveTo(PL, iTween.Hash("x", 1f, "time", 1.5f));
        GetComponent<AudioSource>().PlayOneShot(PoliceClip);
        yield return new WaitForSeconds(3f);

        // GAMEOVER
        PL.SetActive(false);
        PH.SetActive(false);

        // The key stays 0 until the first game over here, then stays 1 for later runs.
        if (PlayerPrefs.GetInt("GIM12") == 0)
        {
            PlayerPrefs.SetInt("GIM12", 1);
        }

        // The guard panel is lowered only after ShowGameOver has been called.
        GameManager.instance.ShowGameOver(null);
        GameManager.instance.BtnGuardPanel.SetActive(false);
    }

    public IEnumerator TShirtBBA()
    {
        GameManager.instance.BtnGuardPanel.SetActive(true);

        GameObject BBA = GameObject.Find("BBA").gameObject;
        BBA.SetActive(false);

        GameObject BBAS = transform.FindChild("Room0/BBASentaku").gameObject;
        BBAS.SetActive(true);

        yield return new WaitForSeconds(2f);
        GameObject MM = transform.FindChild("Room0/Momo").gameObject;
        MM.SetActive(true);

        yield return new WaitForSeconds(1.5f);
        // BBASentaku hides 1.5 s after Momo appears, while BBA itself stays inactive.
        BBAS.SetActive(false);

        GameManager.instance.BtnGuardPanel.SetActive(false);
    }

    public IEnumerator HouchoMomo()
    {
        GameManager.instance.BtnGuardPanel.SetActive(true);

        // GameObject.Find returns only active objects, so Momo must already be showing, for
        // example after TShirtBBA activated Room0/Momo.
        GameObject MM = GameObject.Find("Momo").gameObject;
        MM.GetComponent<Animator>().SetTrigger("Ware");

        yield return new WaitForSeconds(2f);
        GameManager.instance.BtnGuardPanel.SetActive(false);

        if (PlayerPrefs.GetInt("GIM13") == 0)
        {
            PlayerPrefs.SetInt("GIM13", 1);
        }

        // This scene ends without ShowGameOver; setting NekoGetFlag is its outcome.
        GameManager.instance.NekoGetFlag = true;    // ネコ入手
    }
}
