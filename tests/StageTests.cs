/*
 * Plays each stage's winning route, and where there is one its losing route, through the Play
 * helpers. A stage is built with Begin, then the objects and Stage fields the fact needs: O for
 * active objects, Off for inactive ones, S for components and Target for drop spots. Items named
 * in Use are usually absent or inactive, and GameObject.Find skips inactive objects, so Pick makes
 * a fresh root object to pick. Each route ends with Gim on its flag and either Over or Cat.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Across these facts each Gim number from 0 to 31 is checked exactly once.
/// </summary>
public class StageTests : Play {

    [Fact]
    public void Fukuro0TheBagHidesTheCat() {
        Begin(0);
        S<Animator>("Room0/Fukuro");
        StageFukuro fukuro = S<StageFukuro>("");
        Open();
        // Pressing Fukuro sets GIM0 at once; after 1.6 s Fukuro is gone, and the clear raises
        // PLAYOKSTAGE to 1.
        fukuro.PushFukuro();
        Gim(0);
        Run(1.6f);
        Assert.Null(GameObject.Find("Fukuro"));
        Cat();
        Assert.Equal(1, PlayerPrefs.GetInt("PLAYOKSTAGE"));
    }

    [Fact]
    public void Jarashi1TheCatFollowsTheToy() {
        Begin(1);
        Off("Room0/NekojaraWrap");
        Target("Room0/Sofa");
        Open();
        // Sofa is again the first Target at (-2.2, 3); 3 s after the drop the cat is expected at y
        // -0.5.
        Use("Nekojarashi", "Sofa");
        Run(3);
        Assert.Equal(-0.5, GameObject.Find("Neko").transform.position.y, 3);
        Gim(1);
        Cat();
    }

    private StageNezuTori NezuTori() {
        // Begun without the default Room0/Neko, so the only Neko is the one under
        // Room0/Ana/AnaMask, which Find reaches once it is shown.
        Begin(2, false);
        StageNezuTori nezu = S<StageNezuTori>("");
        S<Image>("Room0/Curtain");
        S<Button>("Room0/Curtain");
        S<Animator>("Room0/RightWindow");
        S<Button>("Room0/RightWindow");
        S<Button>("Room0/Ana");
        // Ana gets a Button for taps and a Target collider for drops.
        Target("Room0/Ana");
        Off("Room0/Ana/AnaMask/Neko");
        nezu.CurtainImg = new[] { Spr("CurtainOpen"), Spr("CurtainClosed") };
        nezu.TsuppariItem = S<Image>("Room0/TsuppariItem").gameObject;
        nezu.PlayerWrap = Off("Room0/PlayerWrap");
        nezu.PlayerNezutori = new[] { Off("Room0/PlayerWrap/Nezu0"), Off("Room0/PlayerWrap/Nezu1") };
        nezu.BikkuriIcon = Off("Room0/BikkuriIcon");
        nezu.TsuppariWrap = Off("Room0/TsuppariWrap");
        nezu.TsuppariNezutori = new[] { Off("Room0/TsuppariWrap/Nezu0"), Off("Room0/TsuppariWrap/Nezu1") };
        Open();
        return nezu;
    }

    [Fact]
    public void NezuTori2TheHoleBitesUntilTheMiceAreCleared() {
        StageNezuTori nezu = NezuTori();
        GameObject curtain = GameObject.Find("Curtain");
        // The first tap opens the Curtain and shows TsuppariItem, and the second closes it and
        // hides the item; GetTsuppari is expected to remove the Curtain.
        Tap(curtain);
        Assert.Equal("CurtainOpen", curtain.GetComponent<Image>().sprite.name);
        Assert.True(nezu.TsuppariItem.GetComponent<Image>().enabled);
        Tap(curtain);
        Assert.False(nezu.TsuppariItem.GetComponent<Image>().enabled);
        nezu.GetTsuppari();
        Assert.False(curtain.activeSelf);
        Tap(GameObject.Find("RightWindow"));
        Assert.True(GameObject.Find("RightWindow").GetComponent<Animator>().GetBool("OpenWindow"));
        // Tapping Ana with RightWindow open loses 4.6 s later with the PlayerNezumitori sprite and
        // GIM2.
        Tap(GameObject.Find("Ana"));
        Run(4.6f);
        Over();
        Assert.Equal("PlayerNezumitori", GM.GOPlayerImg.GetComponent<Image>().sprite.name);
        Gim(2);

        Fresh();
        NezuTori();
        // TsuppariBou on Ana sets GIM3 by 7.6 s. The cat's y is read after one tap and compared
        // after another, so a further tap is expected to leave it in place.
        Use("TsuppariBou", "Ana");
        Run(7.6f);
        Gim(3);
        Tap(GameObject.Find("Ana"));
        Run(3.6f);
        Transform neko = GameObject.Find("Neko").transform;
        float y = neko.position.y;
        Tap(GameObject.Find("Ana"));
        Run(3.6f);
        Assert.Equal(y, neko.position.y);
        Cat();
    }

    [Fact]
    public void Kikyuu3TheDartBringsTheBalloonDown() {
        Begin(3);
        StageKikyuu kikyuu = S<StageKikyuu>("");
        kikyuu.DartsArrow = Off("Room0/DartsArrow");
        kikyuu.KikyuuNekoWrap = S<Animator>("Room0/KikyuuNekoWrap").gameObject;
        Target("Room0/Kikyuu");
        Open();
        // DartsArrow on Kikyuu sets Down on KikyuuNekoWrap by 2.8 s, along with GIM4.
        Use("DartsArrow", "Kikyuu");
        Run(2.8f);
        Assert.True(kikyuu.KikyuuNekoWrap.GetComponent<Animator>().GetBool("Down"));
        Gim(4);
        Cat();
    }

    private StageTarai Tarai() {
        Begin(4);
        S<Animator>("Room0/Fukuro");
        StageTarai tarai = S<StageTarai>("");
        tarai.Himo = Target("Room0/Himo");
        tarai.HimoKirare = Off("Room0/HimoKirare");
        tarai.HimoPlayer = S<Animator>("Room0/HimoPlayer").gameObject;
        tarai.HimoPlayer.SetActive(false);
        tarai.Tarai = Off("Room0/Tarai");
        Off("Room0/TakaedaBou");
        Off("Room0/TakaedaHa");
        Off("Room0/KaraTarai");
        Open();
        return tarai;
    }

    [Fact]
    public void Tarai4TheBagDropsTheTubUntilTheStringIsCut() {
        // Pressing Fukuro with Himo still up loses in 2.6 s with GIM5. In the second route,
        // Takaeda on Himo hides it and sets GIM6 by 3.1 s, and the same press then leaves the cat
        // takable.
        Tarai().PushFukuro();
        Run(2.6f);
        Over();
        Gim(5);

        Fresh();
        StageTarai tarai = Tarai();
        Use("Takaeda", "Himo");
        Run(3.1f);
        Gim(6);
        Assert.False(tarai.Himo.activeSelf);
        tarai.PushFukuro();
        Cat();
    }

    [Fact]
    public void KabeHibi5TheScissorsOpenTheChestAndTheHammerTheWall() {
        Begin(5);
        StageKabeHibi kabe = S<StageKabeHibi>("");
        // ChestDoorBtn's Button starts disabled, so Hasami on Himo can be seen to enable it
        // together with the Cut flag.
        kabe.ChestDoorBtn = S<Animator>("Room0/ChestDoorBtn").gameObject;
        S<Button>("Room0/ChestDoorBtn").enabled = false;
        kabe.ChestDoor = Off("Room0/ChestDoor");
        Target("Room0/Himo");
        // Hibi sits under Room1 but is the second Target, at (-1.1, 3); Drop aims by world
        // position, and no wall button is pressed before the Hammer.
        Target("Room1/Hibi");
        Off("Room1/HammerWrap");
        Off("Room1/WallAna");
        Off("Room1/WallHahen");
        Open();
        Use("Hasami", "Himo");
        Run(1.6f);
        Assert.True(kabe.ChestDoorBtn.GetComponent<Animator>().GetBool("Cut"));
        Assert.True(kabe.ChestDoorBtn.GetComponent<Button>().enabled);
        kabe.PushChest();
        Assert.True(kabe.ChestDoor.activeSelf);
        Use("Hammer", "Hibi");
        Run(2.3f);
        Assert.NotNull(GameObject.Find("WallAna"));
        Gim(7);
        Cat();
    }

    private StageOri Ori() {
        Begin(6);
        StageOri ori = S<StageOri>("");
        ori.RedBtn = Target("Room0/RedBtn");
        S<Image>("Room0/RedBtn");
        ori.RedBtnSpr = new[] { Spr("RedBtnUp"), Spr("RedBtnDown") };
        ori.OriFront = O("Room0/OriFront");
        ori.OriBack = O("Room0/OriBack");
        ori.TekkyuAnim = S<Animator>("Room0/TekkyuAnim").gameObject;
        ori.TekkyuAnim.SetActive(false);
        ori.CupItem = Off("Room0/CupItem");
        ori.PlayerOri = Off("Room0/PlayerOri");
        Open();
        return ori;
    }

    [Fact]
    public void Ori6TheBallCagesThePlayerUnlessTheCupHoldsTheButton() {
        StageOri ori = Ori();
        // Button 0 is expected to put OriFront at y 7 and button 1 at 0.2, each within 1.1 s.
        // Tekkyu on the bare RedBtn loses in 7.6 s with GIM8.
        ori.PushRedBtn(0);
        Run(1.1f);
        Assert.Equal(7, ori.OriFront.transform.position.y, 3);
        ori.PushRedBtn(1);
        Run(1.1f);
        Assert.Equal(0.2, ori.OriFront.transform.position.y, 3);
        Use("Tekkyu", "RedBtn");
        Run(7.6f);
        Over();
        Gim(8);

        Fresh();
        ori = Ori();
        // Cup on RedBtn shows CupItem at once, and Tekkyu on it afterwards sets GIM9 within 1.1 s.
        Use("Cup", "RedBtn");
        Assert.True(ori.CupItem.activeSelf);
        Use("Tekkyu", "RedBtn");
        Run(1.1f);
        Gim(9);
        Cat();
    }

    [Fact]
    public void Hondana7TheBooksInColourOrderOpenTheShelf() {
        Begin(7);
        StageHondana hondana = S<StageHondana>("");
        hondana.Books = O("Room0/Books");
        foreach (string book in new[] { "BlueBooks0Item", "YellowBooks0Item", "RedBooks0Item", "RedBooks1Item", "BlueBooks1Item", "YellowBooks1Item" }) {
            O("Room0/Books/" + book);
        }
        // Six targets fill the grid row by row: spaces 0 to 4 at y 3 with x from -2.2 to 2.2, and
        // space 5 wraps to (-2.2, 1.5), because 5 / 5 = 1 moves it one 1.5 row down.
        for (int i = 0; i < 6; i++) {
            Target("Room0/Books/BookSpace" + i);
        }
        foreach (string side in new[] { "HondanaLeft", "HondanaRight" }) {
            S<Animator>("Room0/" + side);
            Off("Room0/" + side + "/CorrectBooks");
        }
        Open();
        Pick("BlueBooks0Item");
        Pick("RedBooks0Item");
        // BlueBooks0Item on space 1 is refused and stays in slot 0, while RedBooks0Item on space 0
        // is taken and is expected to sit at that space's x.
        Drop(0, "BookSpace1");
        Assert.Equal("BlueBooks0Item", SlotSprite(0));
        Drop(1, "BookSpace0");
        Assert.Equal(GameObject.Find("BookSpace0").transform.position.x, GameObject.Find("RedBooks0Item").transform.position.x);
        // BlueBooks0Item then goes to space 2, and the second pair is picked into slots 0 and 1
        // and placed on spaces 5 and 4. 4.6 s later Books is hidden and GIM10 is set.
        Drop(0, "BookSpace2");
        Pick("BlueBooks1Item");
        Pick("YellowBooks1Item");
        Drop(1, "BookSpace4");
        Drop(0, "BookSpace5");
        Run(4.6f);
        Assert.False(hondana.Books.activeSelf);
        Gim(10);
        Cat();
    }

    [Fact]
    public void KikiIppatsu8FiveSwordsLaunchTheCat() {
        Begin(8);
        O("Room1");
        S<Button>("Room0/Kaiga");
        Target("Room0/KikiIppatsu");
        for (int i = 0; i < 5; i++) {
            Off("Room0/KikiIppatsu/Sword" + i);
            O("Room0/KikiIppatsu/Sword" + i + "/Wrap");
        }
        S<RectMask2D>("Room0/NekoMask");
        S<StageKikiIppatsu>("");
        Open();
        GameObject kaiga = GameObject.Find("Kaiga");
        // Kaiga stays enabled for six taps 0.2 s apart and is expected disabled after the sixth.
        for (int i = 0; i < 6; i++) {
            Assert.True(kaiga.GetComponent<Button>().enabled);
            Tap(kaiga);
            Run(0.2f);
        }
        Assert.False(kaiga.GetComponent<Button>().enabled);
        // After the fifth Sword use and 5.8 s, NekoMask's RectMask2D is expected disabled, with
        // GIM11.
        for (int i = 0; i < 5; i++) {
            Use("Sword" + i, "KikiIppatsu");
        }
        Run(5.8f);
        Assert.False(GameObject.Find("NekoMask").GetComponent<RectMask2D>().enabled);
        Gim(11);
        Cat();
    }

    private StageMomo Momo() {
        Begin(9);
        StageMomo momo = S<StageMomo>("");
        S<Image>("Room0/BBA");
        // BBA is target 0; Momo is target 1 at (-1.1, 3) and starts inactive.
        Target("Room0/BBA");
        Off("Room0/PlayerHoucho");
        Off("Room0/Police");
        Off("Room0/BBASentaku");
        S<Animator>("Room0/Momo");
        Target("Room0/Momo").SetActive(false);
        Open();
        return momo;
    }

    [Fact]
    public void Momo9TheKnifeScaresTheLadyButSplitsThePeach() {
        Momo();
        // Houcho on BBA loses by 8.2 s with GIM12.
        Use("Houcho", "BBA");
        Run(8.2f);
        Over();
        Gim(12);

        Fresh();
        Momo();
        Use("TShirt", "BBA");
        // Drop finds its target with GameObject.Find, which skips inactive objects, so Momo has to
        // be shown, 2.1 s after TShirt, before Houcho can be aimed at it. Ware is set at once and
        // GIM13 by 2.1 s.
        Run(2.1f);
        Assert.NotNull(GameObject.Find("Momo"));
        Use("Houcho", "Momo");
        Assert.True(GameObject.Find("Momo").GetComponent<Animator>().GetBool("Ware"));
        Run(2.1f);
        Gim(13);
        Cat();
    }

    [Fact]
    public void Amazon10ThePasswordAndSearchOrderTheCat() {
        Begin(10);
        StageAmazon amazon = S<StageAmazon>("");
        amazon.PCPanel = Off("Room0/PCPanel");
        amazon.PassMode = O("Room0/PCPanel/PCUp/PassMode");
        amazon.PassOK = Off("Room0/PCPanel/PCUp/PassOK");
        amazon.AmazonWrap = Off("Room0/PCPanel/PCUp/Amazon");
        amazon.AmaSearchWrap = O("Room0/PCPanel/PCUp/Amazon/SearchWrap");
        amazon.AmaNekoPage = Off("Room0/PCPanel/PCUp/Amazon/AmaNekoPage");
        amazon.AmaBuyNeko = Off("Room0/PCPanel/PCUp/Amazon/AmaBuyNeko");
        // Keys 0 to 3 are Num0 to Num3 and keys 4 to 6 are Str0 to Str2; each gets a Button and a
        // Text.
        string[] keys = Enumerable.Range(0, 4).Select(i => "Room0/PCPanel/PCUp/PassMode/NumBg" + i + "/Num" + i)
            .Concat(Enumerable.Range(0, 3).Select(i => "Room0/PCPanel/PCUp/Amazon/SearchWrap/StrWrap" + i + "/Str" + i)).ToArray();
        foreach (string key in keys) {
            S<Button>(key);
            S<Text>(key);
        }
        Off("Room0/DeliMan");
        S<Button>("Room0/DanBallClose").gameObject.SetActive(false);
        Off("Room0/DanBallOpen");
        Open();
        Action<int, int> press = (key, times) => { for (int i = 0; i < times; i++) Tap(O(keys[key])); };
        amazon.OpenPC();
        // Num0 gets 1 tap, Num1 5 and Num2 2, and PassOK is expected still hidden. One more tap on
        // Num2, three in all, opens it, with the Amazon wrap up by 1.1 s.
        press(0, 1);
        press(1, 5);
        press(2, 2);
        Assert.False(amazon.PassOK.activeSelf);
        press(2, 1);
        Run(1.1f);
        Assert.True(amazon.AmazonWrap.activeSelf);
        // Two taps on Str0 and four on Str2 are expected to read C and T, and AmaNekoPage shows
        // 1.1 s later.
        press(4, 2);
        press(6, 4);
        Assert.Equal("CT", O(keys[4]).GetComponent<Text>().text + O(keys[6]).GetComponent<Text>().text);
        Run(1.1f);
        Assert.True(amazon.AmaNekoPage.activeSelf);
        // BuyNeko sets GIM14 by 5.1 s. DanBallClose, made inactive, is active by then, and tapping
        // it shows DanBallOpen.
        amazon.BuyNeko();
        Run(5.1f);
        Gim(14);
        Tap(GameObject.Find("DanBallClose"));
        Assert.NotNull(GameObject.Find("DanBallOpen"));
        Cat();
    }

    private StageKintoun Kintoun() {
        Begin(11);
        StageKintoun kintoun = S<StageKintoun>("");
        kintoun.PlayerBat = S<Image>("Room0/PlayerBat").gameObject;
        kintoun.PlayerBat.SetActive(false);
        kintoun.PlayerBatSpr = new[] { Spr("Bat0"), Spr("Bat1") };
        kintoun.Kamidana = Target("Room0/Kamidana");
        S<Animator>("Room0/Kamidana");
        kintoun.Kintoun = Off("Room0/Kintoun");
        Open();
        return kintoun;
    }

    [Fact]
    public void Kintoun11TheBatDropsTheJarButTheCloudFetchesTheCat() {
        StageKintoun kintoun = Kintoun();
        // Bat on Kamidana sets FallTsubo and loses by 6.1 s with GIM15.
        Use("Bat", "Kamidana");
        Run(6.1f);
        Assert.True(kintoun.Kamidana.GetComponent<Animator>().GetBool("FallTsubo"));
        Over();
        Gim(15);

        Fresh();
        Kintoun();
        // Kintoun on Kamidana clears the stage by 4.1 s with no press, so ClearPanel is checked
        // directly instead of through Cat, which would press the cat.
        Use("Kintoun", "Kamidana");
        Run(4.1f);
        Gim(16);
        Assert.True(GM.ClearPanel.activeSelf);
    }

    [Fact]
    public void Gacha12FiveStonesHatchTheCat() {
        // No default cat: Room0/Neko is made inactive with the other hidden parts and is expected
        // to appear only after the fifth stone.
        Begin(12, false);
        S<StageGacha>("");
        S<Animator>("Room0/Gacha/GachaHead");
        Off("Room0/MahousekiGacha");
        Text count = S<Text>("Room0/Gacha/MahousekiNumText");
        Target("Room0/Gacha");
        foreach (string part in new[] { "Gacha/EggHole", "Gacha/EggHoleMask", "Gacha/GachaLight", "Neko" }) {
            Off("Room0/" + part);
        }
        Open();
        // Each stone and 1.6 s raise the counter to i + 1 of 5, for example 3/5 after the third.
        // 4.6 s after the fifth, Neko is found active with GIM17.
        for (int i = 0; i < 5; i++) {
            Use("Mahouseki" + i, "Gacha");
            Run(1.6f);
            Assert.Equal(i + 1 + "/5", count.text);
        }
        Run(4.6f);
        Assert.NotNull(GameObject.Find("Neko"));
        Gim(17);
        Cat();
    }

    [Fact]
    public void Wally13TheCatIsInPlainSight() {
        Begin(13);
        StageWally wally = S<StageWally>("");
        Open();
        wally.PushNeko();
        Gim(18);
        Cat();
    }

    private StageSougan1 Sougan() {
        Begin(14);
        StageSougan1 sougan = S<StageSougan1>("");
        sougan.Window = new[] { Target("Room0/LeftWindow"), S<Animator>("Room0/WindowFrame").gameObject };
        // LeftWindow's collider starts disabled, and OpenWindow, called before returning, is
        // expected to enable it.
        sougan.Window[0].GetComponent<BoxCollider2D>().enabled = false;
        sougan.PlayerSougan = S<Animator>("Room0/PlayerSougan").gameObject;
        sougan.PlayerSougan.SetActive(false);
        sougan.SunFlash = Off("Room0/SunFlash");
        sougan.Sun = O("Room0/Sun");
        sougan.SouganPanel = Off("SouganPanel");
        sougan.Bird = Off("Room0/Bird");
        Open();
        sougan.OpenWindow();
        return sougan;
    }

    [Fact]
    public void Sougan14TheBinocularsBurnBeforeSunriseAndFindTheCatAfter() {
        StageSougan1 sougan = Sougan();
        Assert.True(sougan.Window[0].GetComponent<BoxCollider2D>().enabled);
        // SouganKyo used at once shows SunFlash and loses within 4.2 s with GIM19.
        Use("SouganKyo", "LeftWindow");
        Run(4.2f);
        Assert.True(sougan.SunFlash.activeSelf);
        Over();
        Gim(19);

        // Fresh also zeroes the target count, so LeftWindow is rebuilt at (-2.2, 3). Waiting 24 s
        // before the same use finds the cat within 5.1 s with GIM20, and the clear closes
        // SouganPanel.
        Fresh();
        sougan = Sougan();
        Run(24);
        Use("SouganKyo", "LeftWindow");
        Run(5.1f);
        Gim(20);
        Cat();
        Assert.False(sougan.SouganPanel.activeSelf);
    }

    private StageShoukan Shoukan() {
        Begin(15);
        StageShoukan shoukan = S<StageShoukan>("");
        shoukan.Mahoujin = S<Animator>("Room0/Mahoujin").gameObject;
        shoukan.Mahoujin.SetActive(false);
        shoukan.CupWhite = Target("Room0/CupWhite");
        S<Animator>("Room0/CupWhite");
        Target("Room0/PreMahoujin");
        shoukan.Kaiga = S<Animator>("Room0/Kaiga").gameObject;
        S<Button>("Room0/Kaiga");
        shoukan.Chalk = new[] { Off("Room0/ChalkRed"), Off("Room0/Chalk1") };
        shoukan.ShoukanChalk = S<Image>("Room0/Mahoujin/ShoukanChalk").gameObject;
        O("Room0/ChalkWhite");
        Open();
        return shoukan;
    }

    [Fact]
    public void Shoukan15TheWhiteChalkSummonsTheCatAndTheRedOneADemon() {
        StageShoukan shoukan = Shoukan();
        // The first Kaiga press shows Chalk1, and a second press 0.6 s later shows ChalkRed.
        shoukan.PushKaiga();
        Assert.True(shoukan.Chalk[1].activeSelf);
        Run(0.6f);
        shoukan.PushKaiga();
        Assert.True(shoukan.Chalk[0].activeSelf);
        // ChalkRed on CupWhite is expected to leave ChalkWhite in slot 0 after 4.1 s; that slot on
        // PreMahoujin, target 1 at (-1.1, 3), clears within 5.6 s with GIM22.
        Use("ChalkRed", "CupWhite");
        Run(4.1f);
        Assert.Equal("ChalkWhite", SlotSprite(0));
        Drop(0, "PreMahoujin");
        Run(5.6f);
        Gim(22);
        Cat();

        Fresh();
        Shoukan();
        // ChalkRed straight on PreMahoujin removes Mahoujin and loses by 9.1 s with GIM21.
        Use("ChalkRed", "PreMahoujin");
        Run(9.1f);
        Assert.Null(GameObject.Find("Mahoujin"));
        Over();
        Gim(21);
    }

    private StageMillionaire Millionaire() {
        Begin(16);
        StageMillionaire million = S<StageMillionaire>("");
        million.QText = S<Text>("Room0/MillionUIs/QText").gameObject;
        million.AWrap = new[] { O("Room0/MillionUIs/AWrap0"), O("Room0/MillionUIs/AWrap1") };
        million.FAWrap = Off("Room0/MillionUIs/FAWrap");
        million.WrongText = Off("Room0/MillionUIs/WrongText");
        O("Room0/PlayerSit");
        Open();
        return million;
    }

    [Fact]
    public void Millionaire16AnyFinalAnswerLosesAndTheCatIsThere() {
        StageMillionaire million = Millionaire();
        Text question = million.QText.GetComponent<Text>();
        // An answer shows the prompt in the current culture, and PushFABtn(1) is expected to
        // restore the question. After the switch to ja-JP the prompt is Japanese, and PushFABtn(0)
        // loses by 2.6 s with GIM23.
        million.PushAnswerBtn(1);
        Assert.Equal("Final Answer？", question.text);
        million.PushFABtn(1);
        Assert.Equal("1 + 1 = ?", question.text);
        Language("ja-JP");
        million.PushAnswerBtn(0);
        Assert.Equal("ファイナルアンサー？", question.text);
        million.PushFABtn(0);
        Run(2.6f);
        Over();
        Gim(23);

        Fresh();
        Millionaire().PushNeko();
        Cat();
        Gim(24);
        Assert.Null(GameObject.Find("PlayerSit"));
    }

    private StageNozoki Nozoki() {
        Begin(17);
        // Room1 is created, and RightBtn is taken from the built scene by name so PushChest can be
        // seen to hide it.
        O("Room1");
        StageNozoki nozoki = S<StageNozoki>("");
        nozoki.LockPanel = Off("Room0/LockPanel");
        nozoki.SouganPanel = Off("SouganPanel");
        nozoki.RightBtn = GameObject.Find("RightBtn");
        nozoki.ChestDoor = Off("Room0/ChestDoor");
        nozoki.NumText = Enumerable.Range(0, 4).Select(i => S<Text>("Room0/LockPanel/NumKey/Num" + i).gameObject).ToArray();
        nozoki.Window = new[] { Target("Room0/LWinMansion"), S<Animator>("Room0/WindowFrame").gameObject };
        nozoki.Window[0].GetComponent<BoxCollider2D>().enabled = false;
        nozoki.PlayerSougan = S<Animator>("Room0/PlayerSougan").gameObject;
        nozoki.PlayerSougan.SetActive(false);
        nozoki.Police = Off("Room0/Police");
        Open();
        return nozoki;
    }

    [Fact]
    public void Nozoki17TheLockCodeOpensTheChestAndPeepingCallsThePolice() {
        StageNozoki nozoki = Nozoki();
        nozoki.PushChest();
        Assert.True(nozoki.LockPanel.activeSelf);
        Assert.False(nozoki.RightBtn.activeSelf);
        // Digit i is pressed code[i] times, 6, 7, 2 and 6, and the cat is still not takable. One
        // more press on digit 3, seven in all, is expected to close LockPanel and set GIM26.
        int[] code = { 6, 7, 2, 6 };
        for (int i = 0; i < 4; i++) {
            for (int n = 0; n < code[i]; n++) {
                nozoki.PushNumBtn(i);
            }
        }
        Assert.False(GM.NekoGetFlag);
        nozoki.PushNumBtn(3);
        Assert.False(nozoki.LockPanel.activeSelf);
        Gim(26);
        nozoki.PushChest();
        Assert.True(nozoki.ChestDoor.activeSelf);
        Cat();

        Fresh();
        nozoki = Nozoki();
        // SouganKyo on LWinMansion after OpenWindow brings Police and loses by 11.1 s with GIM25.
        nozoki.OpenWindow();
        Use("SouganKyo", "LWinMansion");
        Run(11.1f);
        Over();
        Gim(25);
    }

    private StageEhon Ehon() {
        Begin(18);
        StageEhon ehon = S<StageEhon>("");
        ehon.EhonAnimal = Enumerable.Range(0, 7).Select(i => Off("Room0/Ehon/Animal" + i)).ToArray();
        ehon.EhonAnimal[3].SetActive(true);
        ehon.MekuriPage = Off("Room0/Ehon/MekuriPage");
        ehon.MekuriLeft = Enumerable.Range(0, 6).Select(i => Off("Room0/Ehon/MekuriLeft" + i)).ToArray();
        ehon.MekuriRight = Enumerable.Range(0, 6).Select(i => Off("Room0/Ehon/MekuriRight" + i)).ToArray();
        Open();
        return ehon;
    }

    /// <summary>
    /// Presses at screen (540, 960), releases the given pixels to the side and runs 0.2 s. By the
    /// asserts, -288 turns one page forward and +288 one page back.
    /// </summary>
    private static void Flick(StageEhon ehon, float pixels) {
        Input.mousePosition = new Vector3(540, 960, 0);
        ehon.PushDownEhon();
        Input.mousePosition = new Vector3(540 + pixels, 960, 0);
        ehon.PushUpEhon();
        Run(0.2f);
    }

    [Fact]
    public void Ehon18FlickingToTheLastPageWakesTheMonster() {
        StageEhon ehon = Ehon();
        // Assert.False takes the GameObject through its bool conversion, so no active ItemList is
        // expected on this stage.
        Assert.False(GameObject.Find("ItemList"));
        Flick(ehon, -288);
        Assert.True(ehon.EhonAnimal[4].activeSelf && !ehon.EhonAnimal[3].activeSelf);
        Flick(ehon, 288);
        Assert.True(ehon.EhonAnimal[3].activeSelf);
        ehon.backPa();
        Run(0.2f);
        Assert.True(ehon.EhonAnimal[2].activeSelf);
        // After backPa puts page 2 up, four forward flicks reach page 6, the last, and the game is
        // over 3.6 s later with GIM27.
        for (int i = 0; i < 4; i++) {
            Flick(ehon, -288);
        }
        Assert.True(ehon.EhonAnimal[6].activeSelf);
        Run(3.6f);
        Over();
        Gim(27);

        Fresh();
        Ehon().PushNeko();
        Cat();
        Gim(28);
    }

    private StageCrane Crane() {
        Begin(19);
        StageCrane crane = S<StageCrane>("");
        crane.CraneObj = Target("Room0/Crane");
        S<Animator>("Room0/Crane");
        crane.InNeko = O("Room0/Crane/InNeko");
        crane.Arm = O("Room0/Crane/Arm");
        crane.CraneBottomPos = O("Room0/Crane/CraneBottomPos");
        crane.CraneBreakObj = Off("Room0/CraneBreak");
        crane.Police = Off("Room0/Police");
        crane.Neko = O("Room0/Neko");
        Open();
        return crane;
    }

    [Fact]
    public void Crane19TwoPlaysAndFiveTapsDropTheCatAndTheEndingFollows() {
        StageCrane crane = Crane();
        // After Coin0 and 6.8 s, InNeko is expected reparented to CraneObj.
        Use("Coin0", "Crane");
        Run(6.8f);
        Assert.Equal(crane.CraneObj.transform, crane.InNeko.transform.parent);
        Use("Coin1", "Crane");
        Run(7.1f);
        // Five taps drop the cat within 3.6 s. Taking it sets GIM31, and as stage 19 the clear
        // loads BlackHub within 3.9 s.
        for (int i = 0; i < 5; i++) {
            crane.TapCrane();
        }
        Run(3.6f);
        Assert.False(crane.InNeko.activeSelf);
        crane.PushNeko();
        Gim(31);
        Cat();
        Run(3.9f);
        Assert.Equal("BlackHub", Loaded);

        Fresh();
        crane = Crane();
        Use("Coin0", "Crane");
        Run(6.8f);
        Use("Coin1", "Crane");
        Run(7.1f);
        // Six taps instead of five lose within 4.1 s with GIM30, and CoinFake alone loses within
        // 7.1 s with GIM29.
        for (int i = 0; i < 6; i++) {
            crane.TapCrane();
        }
        Run(4.1f);
        Over();
        Gim(30);

        Fresh();
        Crane();
        Use("CoinFake", "Crane");
        Run(7.1f);
        Over();
        Gim(29);
    }

    [Fact]
    public void CupWaterOnTheBudMakesItFlower() {
        Begin(0);
        Image cup = S<Image>("Room0/CupWaterAnim");
        cup.gameObject.SetActive(false);
        Off("Room0/Water");
        Off("Room0/Interiors/Kanyou/Hana");
        Target("Room0/Tsubomi");
        Open();
        // Cup is set after Open. CupWater on Tsubomi shows CupWaterAnim at once, Water by 1.1 s
        // and the Cup sprite by 2.6 s; by 4.1 s the animation is off and Hana is shown.
        GM.GetComponent<UseItemManager>().Cup = Spr("Cup");
        Use("CupWater", "Tsubomi");
        Assert.True(cup.gameObject.activeSelf);
        Run(1.1f);
        Assert.NotNull(GameObject.Find("Water"));
        Run(1.5f);
        Assert.Equal("Cup", cup.sprite.name);
        Run(1.5f);
        Assert.False(cup.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("Hana"));
    }
}
