/*
 * Drives the Main scene's GameManager the way a player would. Each fact builds a stage with Begin,
 * adds the objects its step needs and calls Open. It then presses buttons or picks and drops items
 * through Play, and asserts on panels, slots, PlayerPrefs, loaded scene names and ad objects. A
 * timed step is bracketed by two Run calls, one just short of the moment and one just past it,
 * such as 1.9 then 0.2 seconds.
 */
using System;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainSceneTests : Play {

    [Fact]
    public void StageStartActivatesTheStageAndOpensTheTutorialUntilAClear() {
        FooterBannerManager footer = Scenes.Add<FooterBannerManager>(null, "FooterBannerManager");
        // With zh-CN set, TutolialPanel's Animator is still expected to get En true, so a culture
        // other than en-US also takes that branch.
        Language("zh-CN");
        Begin(1);
        Open();
        Assert.True(St.gameObject.activeSelf);
        Assert.False(GM.RightBtn.activeSelf);
        Assert.False(GM.Room1Bg.activeSelf);
        Assert.True(GM.TutolialPanel.activeSelf);
        Assert.True(GM.TutolialPanel.GetComponent<Animator>().GetBool("En"));
        Assert.False(footer.bannerView.Shown);

        // Fresh wipes PlayerPrefs, so PLAYOKSTAGE is set again after it. At 1 the tutorial is
        // expected to stay closed, and with Room1 created this time RightBtn is expected on.
        Fresh();
        PlayerPrefs.SetInt("PLAYOKSTAGE", 1);
        Begin(1);
        O("Room1");
        Open();
        Assert.True(GM.RightBtn.activeSelf);
        Assert.False(GM.TutolialPanel.activeSelf);
    }

    [Fact]
    public void WallButtonsSlideTheRoomPanels() {
        // Each PushIdoBtn index slides St by 1000 units, and two door presses from x 0 are
        // expected to reach -2000.
        Begin(0);
        O("Room1");
        Open();
        GM.PushIdoBtn(1);
        Assert.Equal(-1000, St.localPosition.x);
        Assert.True(GM.LeftBtn.activeSelf);
        Assert.False(GM.RightBtn.activeSelf);
        GM.PushIdoBtn(0);
        Assert.Equal(0, St.localPosition.x);
        Assert.False(GM.LeftBtn.activeSelf);
        GM.PushDoorBtn();
        GM.PushDoorBtn();
        Assert.Equal(-2000, St.localPosition.x);
    }

    [Fact]
    public void PickingFillsTheNextSlotUntilFiveAreHeld() {
        Begin(0);
        Open();
        // Pick returns the highest enabled slot, so Equal(i) checks that item i went into slot i
        // and that no later slot lit up. The picked object is expected gone from the scene, with
        // its sprite in both GetItemImg and the slot.
        for (int i = 0; i < 5; i++) {
            Assert.Equal(i, Pick("Item" + i));
            Assert.Null(GameObject.Find("Item" + i));
            Assert.Equal("Item" + i, GM.GetItemImg.GetComponent<Image>().sprite.name);
            Assert.Equal("Item" + i, SlotSprite(i));
        }
        Assert.True(GM.GetItemPanel.activeSelf);
        Assert.False(GM.NoGetItemPanel.activeSelf);
        // Pushed without Pick. With five slots full, NoGetItemPanel is expected to open and Item5
        // to stay in the scene.
        Scenes.Obj(null, "Item5");
        GM.PushItem("Item5");
        Assert.True(GM.NoGetItemPanel.activeSelf);
        Assert.NotNull(GameObject.Find("Item5"));
    }

    [Fact]
    public void DroppingAnItemOnItsTargetStartsTheStepAndClosesUpTheSlots() {
        Begin(1);
        Off("Room0/NekojaraWrap");
        // Sofa is the first Target, so it sits at (-2.2, 3), and Drop moves the mouse to (-2.2 *
        // 192 + 540, 2.5 * 192 + 960) = (117.6, 1440).
        Target("Room0/Sofa");
        Open();
        Pick("Ball");
        Pick("Nekojarashi");
        Pick("Key");
        // The slots hold Ball, Nekojarashi, Key. Using slot 1 on Sofa is expected to turn
        // NekojaraWrap on and move Key up into slot 1, leaving slot 2 empty.
        Drop(1, "Sofa");
        Assert.True(St.FindChild("Room0/NekojaraWrap").gameObject.activeSelf);
        Assert.Equal(new[] { "Ball", "Key", null }, new[] { SlotSprite(0), SlotSprite(1), SlotSprite(2) });

        // Ball on Sofa and Key on empty space are both expected to stay in their slots. A null
        // target aims at world (2, -2), which Drop turns into mouse (924, 480), and slot 1 is
        // expected back at world y -4 afterwards.
        Drop(0, "Sofa");
        Drop(1, null);
        Assert.Equal(new[] { "Ball", "Key" }, new[] { SlotSprite(0), SlotSprite(1) });
        Assert.Equal(-4, GM.ItemListPos[1].transform.position.y);
    }

    [Fact]
    public void TakingTheCatClearsTheStageThenShowsTheNextsAdsAndInterstitial() {
        Begin(3);
        Open();
        GM.PushNeko();
        Assert.False(GM.ClearPanel.activeSelf);

        // Saved progress 9 is above stage 3, so the clear must not lower it. BannerBtn(1) hides
        // the footer banner first, so its Shown being true at the end means the clear showed it
        // again. InsteNum 4 is expected to be 0 after the clear, the same reset PartsTests sees
        // when an interstitial is shown at 5.
        PlayerPrefs.SetInt("PLAYOKSTAGE", 9);
        GameManager.InsteNum = 4;
        FooterBannerManager footer = Scenes.Add<FooterBannerManager>(null, "FooterBannerManager");
        footer.BannerBtn(1);
        GM.NekoGetFlag = true;
        Cat();
        Assert.Null(GameObject.Find("Neko"));
        Assert.Equal(9, PlayerPrefs.GetInt("PLAYOKSTAGE"));
        Run(1.9f);
        Assert.False(GM.ClearNexts.activeSelf);
        Run(0.2f);
        Assert.True(GM.ClearNexts.activeSelf);
        Assert.True(GM.GetComponent<RectangleBannerManager>().bannerView.Shown);
        Assert.True(footer.bannerView.Shown);
        Assert.Equal(0, GameManager.InsteNum);
        Assert.False(GM.ReviewPanel.activeSelf);
    }

    [Fact]
    public void TheTwentiethClearAsksForAReviewOnceAndTheLastStageEnds() {
        // Engine.Reset, unlike Fresh, keeps PlayerPrefs between the two passes. At progress 20 the
        // first clear is expected to open ReviewPanel and store REVIEWED as 1; the second pass,
        // with that key set, is expected to leave the panel shut.
        PlayerPrefs.SetInt("PLAYOKSTAGE", 20);
        for (int i = 0; i < 2; i++) {
            Engine.Reset();
            Begin(5);
            Open().NekoGetFlag = true;
            Cat();
            Run(2.1f);
            Assert.Equal(i == 0, GM.ReviewPanel.activeSelf);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("REVIEWED"));

        Fresh();
        Begin(19);
        Open().NekoGetFlag = true;
        Cat();
        Assert.Equal(20, PlayerPrefs.GetInt("PLAYOKSTAGE"));
        Run(2.1f);
        Assert.False(GM.ClearNexts.activeSelf);
        Run(1.8f);
        Assert.Equal("BlackHub", Loaded);
    }

    [Fact]
    public void GameOverHidesTheGameThenShowsTheNexts() {
        Begin(0);
        Open();
        GM.ShowGameOver(null);
        Assert.Null(GM.GOPlayerImg.GetComponent<Image>().sprite);
        GM.ShowGameOver("PlayerNezumitori");
        Assert.Equal("PlayerNezumitori", GM.GOPlayerImg.GetComponent<Image>().sprite.name);
        Assert.False(GM.GameUIs.activeSelf);
        Assert.Null(GameObject.Find("Neko"));
        Assert.True(GM.GameOverPanel.GetComponent<Animator>().GetBool("FadeBlack"));
        Run(2.1f);
        Assert.True(GM.GameOverNexts.activeSelf);
        Assert.True(GM.GetComponent<RectangleBannerManager>().bannerView.Shown);
    }

    [Fact]
    public void OtherButtonsClosePanelsToggleTheSoundAndChangeScenes() {
        Begin(0);
        Open();
        GM.OtherBtn("Menu");
        Assert.True(GM.MenuPanel.activeSelf);
        GameObject[] panels = { GM.MenuPanel, GM.GetItemPanel, GM.NoGetItemPanel, GM.TutolialPanel, GM.ReviewPanel };
        string[] keys = { "CloseMenuPanel", "CloseGetItemPanel", "CloseNoGetItemPanel", "CloseTutoPanel", "CloseReviewPanel" };
        for (int i = 0; i < keys.Length; i++) {
            panels[i].SetActive(true);
            GM.OtherBtn(keys[i]);
            Assert.False(panels[i].activeSelf);
        }
        Assert.True(GM.GetComponent<RectangleBannerManager>().bannerView.Shown);

        AudioSource bgm = GameObject.Find("BgmManager").GetComponent<AudioSource>();
        GM.OtherBtn("Sound");
        Assert.Equal(0, bgm.volume);
        Assert.Equal("SoundOff", GM.SoundIconObj.GetComponent<Image>().sprite.name);
        GM.OtherBtn("Sound");
        Assert.Equal(0.4f, bgm.volume);
        Assert.Equal("SoundOn", GM.SoundIconObj.GetComponent<Image>().sprite.name);

        Button next = null;
        // Each pair is a button key and the scene it should load. Every pass rebuilds stage 3 and
        // expects both ad objects destroyed at the press and the load only after 0.3 s. Loaded is
        // a protected static of Play, so Engine.Reset cannot clear it and it is nulled here.
        foreach (string[] move in new[] { new[] { "StageSelect", "StageSelect" }, new[] { "Home", "Title" }, new[] { "Retry", "Main" }, new[] { "Next", "Main" } }) {
            Engine.Reset();
            Loaded = null;
            Begin(3);
            Open().ClearPanel.SetActive(true);
            GM.ClearNexts.SetActive(true);
            next = GameObject.Find("NextBtn").GetComponent<Button>();
            BannerView banner = GM.GetComponent<RectangleBannerManager>().bannerView;
            GM.OtherBtn(move[0]);
            Assert.True(banner.Destroyed);
            Assert.True(Interstitial(GM.GetComponent<InsteManager>()).Destroyed);
            Assert.Null(Loaded);
            Run(0.3f);
            Assert.Equal(move[1], Loaded);
        }
        Assert.Equal(4, GameManager.StageNum);
        Assert.False(next.enabled);
    }

    [Fact]
    public void TutorialButtonReopensItWithItsCloseButton() {
        Begin(0);
        Open();
        GM.PushTutoBtn(0);
        Assert.True(GM.TutolialPanel.activeSelf);
        Assert.NotNull(GameObject.Find("TutolialPanel/Bg/CloseBtn"));
        GM.PushTutoBtn(1);
        Assert.False(GM.TutolialPanel.activeSelf);
    }

    [Fact]
    public void ReviewButtonOpensTheStoreAndShowsTheBanner() {
        Begin(0);
        Open();
        GM.ReviewPanel.SetActive(true);
        // Console output is captured around the press so the printed store path can be checked,
        // and the previous writer is put back before the asserts.
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        GM.PushReviewBtn();
        Console.SetOut(console);
        Assert.Contains("play.google.com/store/apps/details", printed.ToString());
        Assert.False(GM.ReviewPanel.activeSelf);
        Assert.True(GM.GetComponent<RectangleBannerManager>().bannerView.Shown);
    }
}
