/*
 * Runs a stage where tapping Fukuro either cuts the string or, once CutHimoFlag is set, lifts the
 * bag away and grants the cat. While the flag is false, CutHimo replaces Himo with HimoKirare and
 * HimoPlayer, drops Tarai on the player and ends in a game over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class StageTarai : MonoBehaviour
{
    GameObject Fukuro;
    public GameObject Himo;
    public GameObject HimoKirare;
    public GameObject HimoPlayer;
    public GameObject Tarai;
    public AudioClip FukuroClip;

    /// <summary>
    /// Static and reset to false in Start; nothing in this class sets it to true.
    /// </summary>
    public static bool CutHimoFlag = false;           // ひもが切られたか

    void Start()
    {
        CutHimoFlag = false; 
        Fukuro = GameObject.Find("Fukuro").gameObject;
    }

    void Update()
    {
    }

    public void PushFukuro()
    {
        if (CutHimoFlag)
        {
            GetComponent<AudioSource>().PlayOneShot(FukuroClip);
            // Lifts the bag 0.8 over 1 s, overlapping the 0.5 s wait before the fade starts.
            iTween.MoveBy(Fukuro, iTween.Hash("y", 0.8f, "time", 1f));

            StartCoroutine("PushFukuro2");
            // The cat flag is set at once, while PushFukuro2 fades and destroys Fukuro 1.5 s
            // later.
            GameManager.instance.NekoGetFlag = true;    // ネコ入手

        }
        else
        {
            StartCoroutine("CutHimo");
        }
    }

    IEnumerator PushFukuro2()
    {
        yield return new WaitForSeconds(0.5f);
        Fukuro.GetComponent<Animator>().SetTrigger("FadeOut");
        yield return new WaitForSeconds(1f);

        Destroy(Fukuro);
    }

    IEnumerator CutHimo()
    {
        GameManager.instance.BtnGuardPanel.SetActive(true);
        Himo.SetActive(false);

        HimoKirare.SetActive(true);
        HimoPlayer.SetActive(true);

        yield return new WaitForSeconds(1f);

        HimoKirare.SetActive(false);
        Tarai.SetActive(true);
        HimoPlayer.GetComponent<Animator>().SetTrigger("HitTarai");
        yield return new WaitForSeconds(1.5f);

        if (PlayerPrefs.GetInt("GIM5") == 0)
        {
            PlayerPrefs.SetInt("GIM5", 1);
        }

        // GameObject.Find needs Fukuro active; it is looked up again by name rather than through
        // the field cached in Start.
        GameObject FukuroObj = GameObject.Find("Fukuro").gameObject;
        FukuroObj.SetActive(false);
        HimoPlayer.SetActive(false);

        GameManager.instance.ShowGameOver(null);
    }

}
