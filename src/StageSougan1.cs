/*
 * Runs a stage where opening the window lets the sun climb, and ShowSouganKyo succeeds only once
 * it has climbed far enough. While the window is open, Update moves Sun up 0.003 every 0.1 s and
 * counts those steps in SunRiseNum. ShowSouganKyo runs SouganSuccess at 200 steps or more, and
 * SouganDmg otherwise. Both coroutines raise the guard panel and set a PlayerPrefs key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class StageSougan1 : MonoBehaviour
{
    bool OpenWindowFlag;
    public GameObject[] Window;
    public GameObject PlayerSougan;
    public GameObject SunFlash;
    public GameObject Sun;
    /// <summary>
    /// Time since the last sun step; it resets to 0 at each step.
    /// </summary>
    float SunRiseDelta;
    /// <summary>
    /// Steps taken so far; it is never reset here, so closing the window only pauses it.
    /// </summary>
    int SunRiseNum;
    public GameObject SouganPanel;
    public GameObject Bird;
    public AudioClip WindowClip;

    void Start()
    {   
    }

    void Update()
    {
        if (OpenWindowFlag)
        {
            SunRiseDelta += Time.deltaTime;
            // For example, 200 steps need about 20 s of open window and lift Sun 0.6 in total;
            // time past 0.1 s is dropped at each reset, so steps can run slightly slower.
            if (SunRiseDelta >= 0.1f)
            {
                SunRiseDelta = 0f;
                Sun.transform.position += new Vector3(0f, 0.003f, 0f);
                SunRiseNum++;
            }
        }
    }

    public void ShowSouganKyo()
    {
        // 200 is the step count from Update, not a time in seconds.
        if (SunRiseNum >= 200)
        {
            StartCoroutine("SouganSuccess");
        }
        else
        {
            StartCoroutine("SouganDmg");
        }
    }

    IEnumerator SouganSuccess()
    {
        GameManager.instance.BtnGuardPanel.SetActive(true);
        PlayerSougan.SetActive(true);
        PlayerSougan.GetComponent<Animator>().SetBool("Success", true);

        yield return new WaitForSeconds(2f);
        SouganPanel.SetActive(true);
        PlayerSougan.SetActive(false);
        GameObject GameUIs = GameObject.Find("GameUIs").gameObject;
        GameUIs.SetActive(false);

        yield return new WaitForSeconds(3f);
        // The guard panel lifts and the cat flag is set before Bird flies to world x 0 over 3 s.
        GameManager.instance.BtnGuardPanel.SetActive(false);
        GameManager.instance.NekoGetFlag = true;    // ネコ入手

        Bird.SetActive(true);
        iTween.MoveTo(Bird, iTween.Hash("x", 0f, "EaseType", "easeInOutQuad", "time", 3f));

        if (PlayerPrefs.GetInt("GIM20") == 0)
        {
            PlayerPrefs.SetInt("GIM20", 1);
        }
    }

    IEnumerator SouganDmg()
    {
        GameManager.instance.BtnGuardPanel.SetActive(true);
        PlayerSougan.SetActive(true);

        yield return new WaitForSeconds(1.1f);
        // SunFlash appears 1.1 s after PlayerSougan; the game over follows 3 s later.
        SunFlash.SetActive(true);

        yield return new WaitForSeconds(3f);
        PlayerSougan.SetActive(false);

        if (PlayerPrefs.GetInt("GIM19") == 0)
        {
            PlayerPrefs.SetInt("GIM19", 1);
        }
        
        GameManager.instance.ShowGameOver(null);
    }

    public void OpenWindow()
    {
        if (!OpenWindowFlag)
        {
            GetComponent<AudioSource>().PlayOneShot(WindowClip);           // 窓の音
            Window[1].GetComponent<Animator>().SetBool("OpenWindow", true);
            // Window[0]'s collider is tappable only while the window is open.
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

}
