/*
 * The tests' one helper, over the scenes that examples/Host builds: a fresh engine, progress and
 * language before each test, a stage's objects, and the player's gestures on them.
 */
using System;
using System.Globalization;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play {
    protected static string Loaded;
    protected Transform St;
    private int targets;

    static Play() {
        SceneManager.sceneLoaded += (scene, mode) => Loaded = scene.name;
    }

    protected Play() {
        Fresh();
    }

    protected void Fresh() {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Language("en-US");
        Loaded = null;
        targets = 0;
    }

    protected static GameManager GM { get { return GameManager.instance; } }

    protected static void Language(string culture) {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
    }

    protected static void Run(float seconds) {
        Engine.Run(seconds);
    }

    protected static Sprite Spr(string name) {
        return Resources.Load<Sprite>(name);
    }

    // Builds stage n's Main scene, with an active cat at Room0/Neko unless neko is false.
    protected void Begin(int n, bool neko = true) {
        GameManager.StageNum = n;
        St = Scenes.MainScene();
        if (neko) {
            O("Room0/Neko");
        }
    }

    protected GameManager Open() {
        return Scenes.Open(St);
    }

    protected GameObject O(string path) {
        return Scenes.Obj(St, path);
    }

    protected GameObject Off(string path) {
        return Scenes.Off(St, path);
    }

    protected T S<T>(string path) where T : Component, new() {
        return Scenes.Add<T>(St, path);
    }

    // Something an item can be dropped on: an enabled box at a spot of its own.
    protected GameObject Target(string path) {
        S<BoxCollider2D>(path).transform.position = new Vector3(-2.2f + 1.1f * (targets % 5), 3 - 1.5f * (targets / 5), 0);
        targets++;
        return O(path);
    }

    protected static void Tap(GameObject button) {
        button.GetComponent<Button>().onClick.Invoke();
    }

    protected static string SlotSprite(int slot) {
        Image image = GM.ItemListPos[slot].GetComponent<Image>();
        return image.enabled ? image.sprite.name : null;
    }

    // Picks the active object named item, made as a root where there is none, and returns its slot.
    protected static int Pick(string item) {
        if (GameObject.Find(item) == null) {
            Scenes.Obj(null, item);
        }
        GM.PushItem(item);
        return Array.FindLastIndex(GM.ItemListPos, s => s.GetComponent<Image>().enabled);
    }

    // Drags the slot's item onto the active object named target, or onto an empty spot for null.
    protected static void Drop(int slot, string target) {
        GM.PushDownItemList(slot);
        Vector3 p = target == null ? new Vector3(2, -2, 0) : GameObject.Find(target).transform.position;
        Input.mousePosition = new Vector3(p.x * 192 + 540, (p.y - 0.5f) * 192 + 960, 0);
        Run(2 / 60f);
        GM.PushUpItemList(slot);
    }

    protected static void Use(string item, string target) {
        Drop(Pick(item), target);
    }

    protected static InterstitialAd Interstitial(InsteManager manager) {
        return (InterstitialAd)typeof(InsteManager).GetField("interstitial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
    }

    protected static void Gim(int n) {
        Assert.Equal(1, PlayerPrefs.GetInt("GIM" + n));
    }

    // The cat can be taken, and taking it clears the stage.
    protected static void Cat() {
        Assert.True(GM.NekoGetFlag);
        GM.PushNeko();
        Assert.True(GM.ClearPanel.activeSelf);
    }

    protected static void Over() {
        Assert.True(GM.GameOverPanel.activeSelf);
    }
}
