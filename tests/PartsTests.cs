/*
 * Checks the pieces around the stages: the three ad managers, stage select, FadeManager, Ending,
 * the language helpers, CompRate and two iTween-driven objects. Most facts build bare objects with
 * Scenes.Add, Obj and Off instead of a full stage. They use Run to stop at chosen moments of
 * delays, fades and moves. Positions are compared to three decimals because iTween sums float
 * frame steps.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class PartsTests : Play {

    [Fact]
    public void FooterBannerIsKeptAcrossScenesAndDrivenByItsKeys() {
        // As exercised here, BannerBtn 1 hides the footer banner, 0 shows it, 2 destroys it and 3
        // loads a new one; the manager is expected to outlive the StageSelect load.
        FooterBannerManager footer = Scenes.Add<FooterBannerManager>(null, "FooterBannerManager");
        BannerView first = footer.bannerView;
        Assert.True(first.Loaded && first.Shown);
        Assert.Equal(AdPosition.Bottom, first.Position);
        SceneManager.LoadScene("StageSelect");
        Assert.NotNull(GameObject.Find("FooterBannerManager"));
        footer.BannerBtn(1);
        Assert.False(first.Shown);
        footer.BannerBtn(0);
        Assert.True(first.Shown);
        footer.BannerBtn(2);
        Assert.True(first.Destroyed);
        footer.BannerBtn(3);
        Assert.True(footer.bannerView.Loaded && footer.bannerView != first);
    }

    [Fact]
    public void InterstitialIsShownWhenLoadedThenReplacedAndDestroyedOnSceneMove() {
        // The interstitial lives in a private field, so Play.Interstitial reads it by reflection.
        // At InsteNum 5, a show is expected to destroy it, zero the count and load a replacement,
        // and SceneMove destroys the replacement.
        InsteManager inste = Scenes.Add<InsteManager>(null, "GameManager");
        InterstitialAd first = Interstitial(inste);
        Assert.True(first.IsLoaded());
        GameManager.InsteNum = 5;
        inste.ShowInsteBtn();
        Assert.True(first.Shown && first.Destroyed);
        Assert.Equal(0, GameManager.InsteNum);
        InterstitialAd next = Interstitial(inste);
        Assert.True(next.IsLoaded() && next != first);
        inste.SceneMove();
        Assert.True(next.Destroyed);
    }

    [Fact]
    public void RectangleBannerWaitsHiddenUntilAClearAndGoesWithTheScene() {
        Begin(0);
        // Open is expected to load the centred medium rectangle hidden; a clear shows it after 2.1
        // s, and Retry destroys it.
        BannerView banner = Open().GetComponent<RectangleBannerManager>().bannerView;
        Assert.True(banner.Loaded && !banner.Shown);
        Assert.Equal(AdSize.MediumRectangle, banner.Size);
        Assert.Equal(AdPosition.Center, banner.Position);
        GM.NekoGetFlag = true;
        GM.PushNeko();
        Run(2.1f);
        Assert.True(banner.Shown);
        GM.OtherBtn("Retry");
        Assert.True(banner.Destroyed);
    }

    [Fact]
    public void StageSelectOpensClearedStagesPreviewsAndLoadsTheChosenOne() {
        // At progress 2, buttons 0 to 2 are expected enabled and 3 disabled, and the icon ad is
        // expected moved to StageSelectPos's height, y 2.
        PlayerPrefs.SetInt("PLAYOKSTAGE", 2);
        Transform icon = Scenes.Obj(null, "MyAppIconAdCanvas/MyAppIconAd/RawImage0").transform;
        Scenes.Obj(icon.parent, "StageSelectPos").transform.position = new Vector3(1, 2, 0);
        StageSelect select = Scenes.StageSelectScene();
        Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(i => select.Btns.transform.FindChild(i + "").GetComponent<Button>().enabled));
        Assert.Equal(2, icon.position.y);

        // A tap shows that stage's preview, and a tap on another button replaces it. A second tap
        // on the same button is expected to destroy the icon ad, so it compares equal to null, and
        // to load Main 0.3 s later with StageNum 2.
        Tap(GameObject.Find("Btns/1"));
        Assert.NotNull(GameObject.Find("CanvasBg/StageJarashi"));
        Assert.Null(GameObject.Find("CanvasBg/DefaultInts"));
        Tap(GameObject.Find("Btns/2"));
        Assert.Null(GameObject.Find("CanvasBg/StageJarashi"));
        Tap(GameObject.Find("Btns/2"));
        Assert.True(icon == null);
        Run(0.3f);
        Assert.Equal("Main", Loaded);
        Assert.Equal(2, GameManager.StageNum);

        Scenes.StageSelectScene().PushBack();
        Run(0.3f);
        Assert.Equal("Title", Loaded);
        Scenes.StageSelectScene().Debug();
        Run(0.3f);
        Assert.Equal("Ending", Loaded);
    }

    [Fact]
    public void FadeManagerLoadsTheSceneOnceTheScreenIsBlack() {
        // With a 1 s fade, the load comes between 0.9 and 1.1 s while alpha is still above 0.8,
        // and one more second brings alpha to 0.
        FadeManager.Instance.LoadLevel("Title", 1);
        Run(0.9f);
        Assert.Null(Loaded);
        Run(0.2f);
        Assert.Equal("Title", Loaded);
        Image fade = FadeManager.Instance.GetComponent<Image>();
        Assert.True(fade.color.a > 0.8f);
        Run(1);
        Assert.Equal(0, fade.color.a);
    }

    [Fact]
    public void EndingAnimatesTheLettersDropsConfettiAndReturnsToTitle() {
        // The root starts inactive and is turned on only after every field is set, so Ending does
        // not start with unset references.
        Transform root = Scenes.Off(null, "Ending").transform;
        Ending ending = Scenes.Add<Ending>(root, "");
        ending.CongratuText = Scenes.Off(root, "CongratuText");
        // Sixteen letter Animators named 0 to 15; Flash on the last one is checked as the end of
        // the sequence.
        for (int i = 0; i < 16; i++) {
            Scenes.Add<Animator>(root, "CongratuText/" + i);
        }
        ending.TitleBtn = Scenes.Off(root, "TitleBtn");
        ending.ThankText = Scenes.Off(root, "ThankText");
        Transform prefabs = Scenes.Off(null, "Prefabs").transform;
        Scenes.Add<Image>(prefabs, "Kami");
        ending.Kami = Scenes.Add<Kami>(prefabs, "Kami").gameObject;
        root.gameObject.SetActive(true);

        Run(1.6f);
        Assert.True(ending.CongratuText.activeSelf);
        // Kami clones appear under root as Kami(Clone), and their y is expected to drop within 0.5
        // s.
        Transform kami = root.FindChild("Kami(Clone)");
        float top = kami.position.y;
        Run(0.5f);
        Assert.True(kami.position.y < top);
        Run(4);
        Assert.True(ending.CongratuText.transform.FindChild("15").GetComponent<Animator>().GetBool("Flash"));
        Assert.True(ending.TitleBtn.activeSelf && ending.ThankText.activeSelf);
        // After 20 more seconds, root is expected down to 3 children, so every clone is expected
        // removed.
        Run(20);
        Assert.Equal(3, root.childCount);

        ending.PushTitleBtn();
        Run(0.4f);
        Assert.Equal("Title", Loaded);
    }

    [Fact]
    public void CompletionRateCountsTheFlagsInTheDeviceLanguage() {
        // Eight flags, GIM0, GIM4 and so on to GIM28, give 25%, which matches a rate over 32
        // flags: 8 / 32 = 0.25.
        for (int i = 0; i < 8; i++) {
            PlayerPrefs.SetInt("GIM" + i * 4, 1);
        }
        Text english = Scenes.Add<Text>(null, "CompRate");
        Scenes.Add<CompRate>(english.transform, "");
        Run(1 / 60f);
        Assert.Equal("Game Completion Rate:25%", english.text);
        Language("ja-JP");
        Text japanese = Scenes.Add<Text>(null, "CompRate");
        Scenes.Add<CompRate>(japanese.transform, "");
        Run(1 / 60f);
        Assert.Equal("ゲームコンプリート率:25%", japanese.text);
    }

    [Fact]
    public void LocaliseJaFalseRemovesItsObjectOnJapaneseDevicesOnly() {
        // Each label gets one frame. Under en-US it survives; under ja-JP it is expected
        // destroyed, so it compares equal to null.
        GameObject english = Scenes.Add<LocaliseJaFalse>(null, "Label").gameObject;
        Run(1 / 60f);
        Language("ja-JP");
        GameObject japanese = Scenes.Add<LocaliseJaFalse>(null, "Label").gameObject;
        Run(1 / 60f);
        Assert.True(english != null && japanese == null);
    }

    [Fact]
    public void LocalizeImgShowsTheJapaneseImageOnJapaneseDevicesOnly() {
        Image english = Scenes.Add<Image>(null, "Logo");
        english.sprite = Spr("Logo");
        Scenes.Add<LocalizeImg>(english.transform, "").ImageJP = Spr("LogoJP");
        Run(1 / 60f);
        Language("ja-JP");
        Image japanese = Scenes.Add<Image>(null, "Logo");
        Scenes.Add<LocalizeImg>(japanese.transform, "").ImageJP = Spr("LogoJP");
        Run(1 / 60f);
        Assert.Equal("Logo", english.sprite.name);
        Assert.Equal("LogoJP", japanese.sprite.name);
    }

    [Fact]
    public void CushionSlidesLeftOnlyOnce() {
        // Two presses 1.1 s apart end at x -0.6, which this fact takes as the second press doing
        // nothing.
        Cushion cushion = Scenes.Add<Cushion>(null, "Cushion");
        cushion.PushMe();
        Run(1.1f);
        cushion.PushMe();
        Run(1.1f);
        Assert.Equal(-0.6, cushion.transform.position.x, 3);
    }

    [Fact]
    public void LightTopLiftsAndDropsBackIgnoringTapsWhileItMoves() {
        // The second push comes while the lift and drop is still running and is expected to be
        // ignored, so the light is back at 0 a second later. The third push, made at rest, lifts
        // it to 0.8 again.
        LightTop light = Scenes.Add<LightTop>(null, "LightTop");
        light.PushMe();
        Run(0.6f);
        Assert.Equal(0.8, light.transform.position.y, 3);
        light.PushMe();
        Run(1);
        Assert.Equal(0, light.transform.position.y, 3);
        light.PushMe();
        Run(0.6f);
        Assert.Equal(0.8, light.transform.position.y, 3);
    }
}
