/*
 * Runs a stage built around a curtain, a right window and a hole, each wired to a click handler in
 * Start. The curtain toggles its sprite and whether the TsuppariItem image is shown. The window
 * toggles an Animator bool. Tapping the hole branches on the static NezumiJokyoFlag. While the
 * flag is false, the player's hand is caught and the game ends. Once TsuppariBouAna has set the
 * flag, the hand draws out the cat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class StageNezuTori : MonoBehaviour
{
    GameObject Curtain;                                 // カーテン
    /// <summary>
    /// Index 0 is shown when the curtain opens and index 1 when it closes, so the array needs at
    /// least two sprites.
    /// </summary>
    public Sprite[] CurtainImg;
    /// <summary>
    /// Starts false, so the first tap opens the curtain.
    /// </summary>
    bool CurtainOpenFlag;

    GameObject RightWindow;                             // 窓
    bool OpenWindowFlag;

    GameObject Ana;                                     // 穴
    public GameObject PlayerWrap;
    public GameObject[] PlayerNezutori;                 // プレイヤーネズトリに囲まれる
    public GameObject BikkuriIcon;
    public GameObject TsuppariWrap;                     // ツッパリ
    public GameObject[] TsuppariNezutori;
    public GameObject TsuppariItem;                     // ツッパリアイテム
    public AudioClip CurtainClip;                               // カーテンの音
    public AudioClip NezutoriClip;                              // ネズトリの音

    /// <summary>
    /// Static, so it outlives this component; Start resets it to false so that a reloaded scene
    /// begins with the mice still in place.
    /// </summary>
    public static bool NezumiJokyoFlag = false;           // ネズミが住み着いているか

    void Start()
    {
        NezumiJokyoFlag = false;

        // GameObject.Find only finds active objects, so Curtain, RightWindow and Ana must be
        // active, each with a Button, when Start runs.
        Curtain = GameObject.Find("Curtain").gameObject;
        Curtain.GetComponent<Button>().onClick.AddListener(() =>
        {
            OpenCurtain();
        });

        RightWindow = GameObject.Find("RightWindow").gameObject;
        RightWindow.GetComponent<Button>().onClick.AddListener(() =>
        {
            OpenWindow();
        });

        Ana = GameObject.Find("Ana").gameObject;
        Ana.GetComponent<Button>().onClick.AddListener(() =>
        {
            PushAna();
        });
    }

    public void OpenCurtain()
    {
        if (!CurtainOpenFlag)
        {
            GetComponent<AudioSource>().PlayOneShot(CurtainClip);           // カーテンの音
            Curtain.GetComponent<Image>().sprite = CurtainImg[0];
            CurtainOpenFlag = true;
            // TsuppariItem's Image is enabled only while the curtain is open and is disabled again
            // on close.
            TsuppariItem.GetComponent<Image>().enabled = true;
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(CurtainClip);           // カーテンの音
            Curtain.GetComponent<Image>().sprite = CurtainImg[1];
            CurtainOpenFlag = false;
            TsuppariItem.GetComponent<Image>().enabled = false;
        }
    }

    public void GetTsuppari()
    {
        // Deactivating the whole Curtain object also stops its Button, so OpenCurtain can no
        // longer be reached through it.
        Curtain.SetActive(false);
    }

    void OpenWindow()
    {
        if (!OpenWindowFlag)
        {
            RightWindow.GetComponent<Animator>().SetBool("OpenWindow", true);
            OpenWindowFlag = true;
        }
        else
        {
            RightWindow.GetComponent<Animator>().SetBool("OpenWindow", false);
            OpenWindowFlag = false;
        }
    }

    void PushAna()
    {
        // Before the flag is set the hand is caught; after it, the cat branch runs only while
        // PlayerWrap still exists.
        if (!NezumiJokyoFlag)
        {
            // StartCoroutine with a string needs the text to match the coroutine's method name
            // exactly.
            StartCoroutine("PlayerTesaguri");

        }else if (PlayerWrap != null){
            StartCoroutine("PlayerTesaguriClear");
        }
    }

    IEnumerator PlayerTesaguri()
    {
        GameManager.instance.BtnGuardPanel.SetActive(true);
        PlayerWrap.SetActive(true);

        // 手を入れる
        yield return new WaitForSeconds(1f);
        // The hand rises 0.4 over 3 s, and the mice appear 2 s into that move, before it finishes.
        iTween.MoveBy(PlayerWrap, iTween.Hash("y", 0.4f, "time", 3f));

        // ネズミ登場
        yield return new WaitForSeconds(2f);
        GetComponent<AudioSource>().PlayOneShot(NezutoriClip);           // ネズトリの音
        PlayerNezutori[0].SetActive(true);
        PlayerNezutori[1].SetActive(true);
        BikkuriIcon.SetActive(true);
        iTween.ShakePosition(PlayerWrap, iTween.Hash("x", 0.2f, "y", 0.2f, "time", 0.2f));

        // GAMEOVER
        yield return new WaitForSeconds(1.5f);
        if (PlayerPrefs.GetInt("GIM2") == 0)
        {
            PlayerPrefs.SetInt("GIM2", 1);
        }

        // The string is passed to ShowGameOver; the guard panel is not lowered on this path.
        GameManager.instance.ShowGameOver("PlayerNezumitori");

        Destroy(PlayerWrap);
    }

    IEnumerator PlayerTesaguriClear()
    {
        GameManager.instance.BtnGuardPanel.SetActive(true);
        PlayerWrap.SetActive(true);

        // 手を入れる
        yield return new WaitForSeconds(0.5f);
        iTween.MoveBy(PlayerWrap, iTween.Hash("y", 0.5f, "time", 1f));

        // ネコ登場
        yield return new WaitForSeconds(1f);
        GameObject Neko = Ana.transform.FindChild("AnaMask/Neko").gameObject;
        Neko.SetActive(true);
        // Neko and the hand both move down 1 over 1.5 s, so they travel together.
        iTween.MoveBy(Neko, iTween.Hash("y", -1f, "time", 1.5f));
        iTween.MoveBy(PlayerWrap, iTween.Hash("y", -1f, "time", 1.5f));

        yield return new WaitForSeconds(2f);
        GameManager.instance.BtnGuardPanel.SetActive(false);

        GameManager.instance.NekoGetFlag = true;    // ネコ入手

        // After Destroy, PlayerWrap compares equal to null through Unity's overloaded ==, so
        // PushAna will not start this coroutine again.
        Destroy(PlayerWrap);
    }

    IEnumerator TsuppariBouAna()
    {
        GameManager.instance.BtnGuardPanel.SetActive(true);
        TsuppariWrap.SetActive(true);

        // ツッパリ棒穴へ
        yield return new WaitForSeconds(1f);
        // This rises 0.7 and the later move falls 0.7, so TsuppariWrap is back at its start before
        // it is destroyed.
        iTween.MoveBy(TsuppariWrap, iTween.Hash("y", 0.7f, "time", 2f));

        // ネズミ登場
        yield return new WaitForSeconds(2f);
        iTween.ShakePosition(TsuppariWrap, iTween.Hash("x", 0.2f, "y", 0.2f, "time", 0.2f));
        GetComponent<AudioSource>().PlayOneShot(NezutoriClip);           // ネズトリの音
        TsuppariNezutori[0].SetActive(true);
        TsuppariNezutori[1].SetActive(true);

        yield return new WaitForSeconds(1.5f);
        iTween.MoveBy(TsuppariWrap, iTween.Hash("y", -0.7f, "time", 2f));
        yield return new WaitForSeconds(2f);

        if (PlayerPrefs.GetInt("GIM3") == 0)
        {
            PlayerPrefs.SetInt("GIM3", 1);
        }

        GameManager.instance.BtnGuardPanel.SetActive(false);
        // Setting this flag is what switches PushAna to the cat branch.
        NezumiJokyoFlag = true;

        Destroy(TsuppariWrap);
    }

}
