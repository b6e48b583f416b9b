/*
 * Starts the game on the engine stand-in and does the host's part that Unity would: it places the
 * title scene's FooterBannerManager, builds each scene that a load names, runs the clock, and plays
 * the opening: stage 0 chosen on StageSelect, the bag and the cat tapped, then Next to stage 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

FooterBannerManager footer = Scenes.Add<FooterBannerManager>(null, "FooterBannerManager");
Say("Title: FooterBannerManager placed");

SceneManager.sceneLoaded += (scene, mode) => {
    if (scene.name == "StageSelect") {
        Scenes.StageSelectScene();
    } else if (scene.name == "Main") {
        Transform stage = Scenes.MainScene();
        Scenes.Obj(stage, "Room0/Neko");
        if (GameManager.StageNum == 0) {
            Scenes.Add<Animator>(stage, "Room0/Fukuro");
            Scenes.Add<StageFukuro>(stage, "");
        }
        Scenes.Open(stage);
    }
    Say("scene loaded: " + scene.name);
};
SceneManager.LoadScene("StageSelect");

for (int i = 0; i < 2; i++) {
    GameObject.Find("Btns/0").GetComponent<Button>().onClick.Invoke();
    Say("tapped stage button 0");
}
Engine.Run(0.5f);

GameObject.Find("StageFukuro").GetComponent<StageFukuro>().PushFukuro();
Say("tapped the bag: NekoGetFlag " + GameManager.instance.NekoGetFlag);
Engine.Run(2);
GameManager.instance.PushNeko();
Say("tapped the cat: ClearPanel " + GameManager.instance.ClearPanel.activeSelf);
Engine.Run(2);
Say("ClearNexts " + GameManager.instance.ClearNexts.activeSelf);

GameManager.instance.OtherBtn("Next");
Say("tapped Next");
Engine.Run(0.5f);
Say("stage " + GameManager.StageOrder[GameManager.StageNum] + " started: "
    + GameObject.Find("GameManager/Stage" + GameManager.StageOrder[GameManager.StageNum]).activeInHierarchy);

// Each line ends with what the player would see change.
void Say(string step) {
    Console.WriteLine(step + " | PLAYOKSTAGE " + PlayerPrefs.GetInt("PLAYOKSTAGE") + ", StageNum " + GameManager.StageNum
        + ", footer banner " + (footer.bannerView.Shown ? "shown" : "hidden"));
}
