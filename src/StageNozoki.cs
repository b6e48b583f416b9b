/*
 * Drives a stage with a four-digit combination lock on a chest, a window toggle and a timed scene
 * that ends in a game over. Tapping the chest opens the lock panel until the code is solved, and
 * then shows the chest door instead. Each digit button cycles its own wheel. The correct code
 * hides the keypad, sets the cat flag, closes the panel and records a PlayerPrefs key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class StageNozoki : MonoBehaviour
{
    public GameObject LockPanel;
    public GameObject SouganPanel;
    public GameObject RightBtn;
    public GameObject ChestDoor;
    public GameObject[] NumText;                    // 数字
    bool UnlockFlag;                                // 解除したか

    bool OpenWindowFlag;
    public GameObject[] Window;                     // 窓
    public GameObject PlayerSougan;                 // プレイヤー登場
    public GameObject Police;                       // 警察登場

    public AudioClip WindowClip;                    // 窓の音
    public AudioClip KachiClip;                     // 数字の音

    /// <summary>
    /// One value per wheel, indices 0 to 3, each starting at 0 and kept within 0 to 9.
    /// </summary>
    int[] LockNum = new int[4];

    void Start()
    {
    }

    public void PushChest()
    {
        if (!UnlockFlag)
        {
            LockPanel.SetActive(true);
            RightBtn.SetActive(false);
        }
        else
        {
            ChestDoor.SetActive(true);
        }
    }

    public void PushNumBtn(int key)
    {
        // key must be 0 to 3, or the array access throws IndexOutOfRangeException; for example, a
        // wheel at 9 becomes 10 here and wraps back to 0.
        LockNum[key]++;
        if (LockNum[key] == 10)
        {
            LockNum[key] = 0;
        }

        // Concatenating with string.Empty turns the int into its display text.
        NumText[key].GetComponent<Text>().text = LockNum[key] + string.Empty;
        GetComponent<AudioSource>().PlayOneShot(KachiClip);           // 数字の音

        // The check runs after every press, so the lock opens as soon as the last wheel lands on
        // 6, 7, 2, 7 in index order.
        if (LockNum[0] == 6 && LockNum[1] == 7 && LockNum[2] == 2 && LockNum[3] == 7)
        {
            UnlockFlag = true;
            GameObject NumKey = GameObject.Find("NumKey").gameObject;
            NumKey.SetActive(false);
            GameManager.instance.NekoGetFlag = true;    // ネコ入手
            // Reuses PushOtherBtn to close the lock panel and show RightBtn again.
            PushOtherBtn();

            if (PlayerPrefs.GetInt("GIM26") == 0)
            {
                PlayerPrefs.SetInt("GIM26", 1);
            }
        }
    }

    public void PushOtherBtn()
    {
        LockPanel.SetActive(false);
        RightBtn.SetActive(true);
    }

    public void OpenWindow()
    {
        if (!OpenWindowFlag)
        {
            GetComponent<AudioSource>().PlayOneShot(WindowClip);           // 窓の音
            Window[1].GetComponent<Animator>().SetBool("OpenWindow", true);
            // Window[0]'s collider is enabled only while the window is open, so it can only be
            // tapped then.
            Window[0].GetComponent<BoxCollider2D>().enabled = true;
            OpenWindowFlag = true;
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(WindowClip);           // 窓の音
            Window[1].GetComponent<Animator>().SetBool("OpenWindow", false);
            Window[0].GetComponent<BoxCollider2D>().enabled = false;
            OpenWindowFlag = false;
        }
    }

    IEnumerator ShowSouganKyo()
    {
        GameManager.instance.BtnGuardPanel.SetActive(true);
        PlayerSougan.SetActive(true);
        // Timeline: the panel shows after 3 s, the police arrive 5 s later, and the game over
        // comes after another 3 s, 11 s in all.
        PlayerSougan.GetComponent<Animator>().SetBool("Success", true);
        GameObject GameUIs = GameObject.Find("GameUIs").gameObject;
        GameUIs.SetActive(false);

        yield return new WaitForSeconds(3f);
        SouganPanel.SetActive(true);

        yield return new WaitForSeconds(5f);
        SouganPanel.SetActive(false);
        Police.SetActive(true);
        // Police slides to world x -0.5 over 1 s with an easeOutQuad curve.
        iTween.MoveTo(Police, iTween.Hash("x", -0.5f, "time", 1f, "EaseType", "easeOutQuad"));

        yield return new WaitForSeconds(3f);
        if (PlayerPrefs.GetInt("GIM25") == 0)
        {
            PlayerPrefs.SetInt("GIM25", 1);
        }

        PlayerSougan.SetActive(false);
        Police.SetActive(false);
        GameManager.instance.ShowGameOver(null);
    }
}
