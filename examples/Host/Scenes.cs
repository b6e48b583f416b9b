/*
 * Builds the scenes that Unity loads from its scene files, which are not written here: only the
 * objects that the game's code looks up, by the names and paths that it uses, with the public
 * fields set as the scene would set them. The example host and the tests share it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

    // The object at path under at, each missing part made; with at null, the first part is a new root.
    public static GameObject Obj(Transform at, string path) {
        foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries)) {
            Transform next = at == null ? null : at.FindChild(part);
            if (next == null) {
                next = new GameObject(part).transform;
                next.parent = at;
            }
            at = next;
        }
        return at.gameObject;
    }

    // The T on the object at path, added unless it is there.
    public static T Add<T>(Transform at, string path) where T : Component, new() {
        GameObject go = Obj(at, path);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    // An object that the scene starts hidden.
    public static GameObject Off(Transform at, string path) {
        GameObject go = Obj(at, path);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The Main scene for GameManager.StageNum: its UI, the BgmManager, and the GameManager object
    /// with the stage's child "Stage"+name holding an AudioSource and Room0. It returns that child
    /// while the GameManager object is still inactive, so that the stage's objects and script can
    /// be added to it; Open then starts the scene.
    /// </summary>
    public static Transform MainScene() {
        Transform ui = new GameObject("Canvas").transform;
        Add<AudioSource>(null, "BgmManager").volume = 0.4f;
        Transform root = Off(null, "GameManager").transform;
        Add<AudioSource>(root, "");
        GameManager gm = Add<GameManager>(root, "");
        Add<UseItemManager>(root, "");
        Add<RectangleBannerManager>(root, "");
        Add<InsteManager>(root, "");

        gm.GameUIs = Obj(ui, "GameUIs");
        gm.ItemListPos = new GameObject[5];
        for (int i = 0; i < 5; i++) {
            // The slots sit along the bottom, clear of the scene objects that items are dropped on.
            Transform slot = Obj(ui, "GameUIs/ItemList/ItemListPos" + i).transform;
            slot.position = new Vector3(-2.2f + 1.1f * i, -4, 0);
            Add<Image>(slot, "").enabled = false;
            Add<BoxCollider2D>(slot, "").enabled = false;
            Add<ItemListManager>(slot, "");
            gm.ItemListPos[i] = slot.gameObject;
        }
        gm.LeftBtn = Off(ui, "GameUIs/LeftBtn");
        gm.RightBtn = Obj(ui, "GameUIs/RightBtn");
        gm.Room1Bg = Obj(ui, "Room1Bg");
        gm.BtnGuardPanel = Off(ui, "BtnGuardPanel");
        gm.GetItemPanel = Off(ui, "GetItemPanel");
        gm.GetItemImg = Add<Image>(ui, "GetItemPanel/GetItemImg").gameObject;
        gm.NoGetItemPanel = Off(ui, "NoGetItemPanel");
        gm.ClearPanel = Add<Animator>(ui, "ClearPanel").gameObject;
        gm.ClearPanel.SetActive(false);
        gm.ClearNexts = Off(ui, "ClearPanel/ClearNexts");
        Add<Button>(ui, "ClearPanel/ClearNexts/NextBtn");
        gm.GameOverPanel = Add<Animator>(ui, "GameOverPanel").gameObject;
        gm.GameOverPanel.SetActive(false);
        gm.GOPlayerImg = Add<Image>(ui, "GameOverPanel/GOPlayerImg").gameObject;
        gm.GameOverNexts = Off(ui, "GameOverPanel/GameOverNexts");
        gm.MenuPanel = Off(ui, "MenuPanel");
        gm.SoundIconObj = Add<Image>(ui, "MenuPanel/SoundIconObj").gameObject;
        gm.SoundIcon = new[] { Resources.Load<Sprite>("SoundOn"), Resources.Load<Sprite>("SoundOff") };
        gm.ReviewPanel = Off(ui, "ReviewPanel");
        gm.TutolialPanel = Add<Animator>(ui, "TutolialPanel").gameObject;
        gm.TutolialPanel.SetActive(false);
        Off(ui, "TutolialPanel/Bg/CloseBtn");

        string stage = "Stage" + GameManager.StageOrder[GameManager.StageNum];
        Off(root, stage);
        Add<AudioSource>(root, stage);
        return Obj(root, stage + "/Room0").transform.parent;
    }

    // Activates the GameManager object above stage, as the scene load does, and plays one frame.
    public static GameManager Open(Transform stage) {
        stage.parent.gameObject.SetActive(true);
        Engine.Run(1 / 60f);
        return stage.parent.GetComponent<GameManager>();
    }

    // The StageSelect scene: twenty locked buttons under Btns and a preview for each under CanvasBg.
    public static StageSelect StageSelectScene() {
        Transform root = Off(null, "StageSelect").transform;
        StageSelect select = Add<StageSelect>(root, "");
        select.Btns = Obj(root, "Btns");
        select.CanvasBg = Obj(root, "CanvasBg");
        select.DefaultInts = Obj(root, "CanvasBg/DefaultInts");
        select.SquareBtn = new[] { Resources.Load<Sprite>("SquareBtn0"), Resources.Load<Sprite>("SquareBtn1") };
        for (int i = 0; i < GameManager.StageOrder.Length; i++) {
            Transform btn = Obj(root, "Btns/" + i).transform;
            Add<Image>(btn, "").color = new Color(0.5f, 0.5f, 0.5f, 1);
            Add<Button>(btn, "").enabled = false;
            Add<Animator>(btn, "");
            Off(btn, "Text");
            Off(root, "CanvasBg/Stage" + GameManager.StageOrder[i]);
        }
        root.gameObject.SetActive(true);
        Engine.Run(1 / 60f);
        return select;
    }
}
