/*
 * Runs one stage of the Main scene. It builds the stage's room panels from the static StageNum and
 * slides between walls. It also keeps up to five picked items and lets the player drag one onto a
 * scene object, handing the pair to UseItemManager. A stage ends either when the cat is taken or
 * through ShowGameOver. The static StageNum and InsteNum survive scene reloads, so "Next" and
 * "Retry" simply reload Main and Awake rebuilds from them. Progress is stored in PlayerPrefs under
 * PLAYOKSTAGE and REVIEWED, and AdsDestroy runs before every scene change started here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;//List用宣言
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake; ItemListManager writes UseToItem through it.
    /// </summary>
    public static GameManager instance;


    //BtnGuardPanel
    public GameObject BtnGuardPanel;//BtnGuardPanel

    //ステージNo
    public static int StageNum = 0;//ステージ番号
    /// <summary>
    /// The index is StageNum, and each name must match a child named "Stage"+name under this
    /// object. Index 19 is treated as the final stage by PushNeko and the review check.
    /// </summary>
    public static string[] StageOrder = { "Fukuro",     //1  //注意！
                                          "Jarashi",    //2
                                          "NezuTori",   //3
                                          "Kikyuu",     //4
                                          "Tarai",      //5  //注意！
                                          "KabeHibi",   //6
                                          "Ori",        //7
                                          "Hondana",    //8
                                          "KikiIppatsu",//9
                                          "Momo",       //10
                                          "Amazon",     //11 //注意！
                                          "Kintoun",    //12
                                          "Gacha",      //13 //注意！
                                          "Wally",      //14
                                          "Sougan",     //15
                                          "Shoukan",    //16 //注意！
                                          "Millionaire",//17
                                          "Nozoki",     //18 //注意！
                                          "Ehon",       //19 //注意！
                                          "Crane" };    //20
    public GameObject StageNumText;

    //RoomPanels
    private int StageRoomNum;           //その部屋の総数-1
    private GameObject RoomPanels;      //RoomPanelsオブジェクト
    //Idoボタン用
    private int WallNo = 0;             //カメラがどの壁を映しているか
    public GameObject LeftBtn;          //左ボタン
    public GameObject RightBtn;         //右ボタン
    //Room1Bgモード用
    public GameObject Room1Bg;          //Room1Bgのオブジェクト


    //GetItemPanel
    public GameObject GetItemPanel;     //GetItemPanelオブジェクト
    public GameObject GetItemImg;       //GetItemImgオブジェクト
    public GameObject NoGetItemPanel;   //NoGetItemPanelオブジェクト


    //アイテムリスト
    public GameObject[] ItemListPos;
    /// <summary>
    /// Holds the names of held items, packed from index 0 with nulls after them. Slot i is drawn by
    /// ItemListPos[i], so the first null index is where the next item goes.
    /// </summary>
    private string[] ItemList = new string[5];
    /// <summary>
    /// -1 means nothing is being dragged; otherwise it holds the slot index that Update moves with
    /// the pointer.
    /// </summary>
    private int MoveItemNum = -1;
    private Vector3 ItemInitialPos;
    /// <summary>
    /// Name of the scene object the dragged slot last overlapped. ItemListManager writes it, and
    /// PushUpItemList reads it on release.
    /// </summary>
    public string UseToItem;//使えるアイテムのname情報
    public AudioClip GetItemClip;//アイテム獲得効果音の格納場所


    //Neko
    public bool NekoGetFlag = false;//Nekoが取れるかどうか
    public AudioClip GetNekoClip;//Neko獲得効果音の格納場所


    //ゲーム内UI
    public GameObject GameUIs;


    //ClearPanel
    public GameObject ClearPanel;       //ClearPanelオブジェクト
    public GameObject ClearNexts;       //ClearNextsオブジェクト


    //GameOverPanel
    public GameObject GameOverPanel;    //GameOverPanelオブジェクト
    public GameObject GOPlayerImg;      //GOPlayerImgオブジェクト
    public GameObject GameOverNexts;
    public AudioClip GameOverClip;

    //Insteterstitial
    public static int InsteNum = 0;//ステージクリアごとに+1



    //MenuPanel
    public GameObject MenuPanel;        //MenuPanelオブジェクト

    //Sound
    public GameObject SoundIconObj;     //SoundIconObjオブジェクト
    public Sprite[] SoundIcon;          //0がON,1がOFF（Inspecter 弄ってとりあえずどっちにあてるか探す）
    private bool SoundFlag = true;      //ボリュームをオンにしたりオフにしたりするフラグ（const.csのSceneValぽいやり方）


    //レビュー評価
    public GameObject ReviewPanel;
    /// <summary>
    /// True once this clear has scheduled the review panel. ShowNexts then skips both the rectangle
    /// banner and the interstitial.
    /// </summary>
    bool ShowReviewFlag = false;

    //チュートリアル
    public GameObject TutolialPanel;    //チュートリアルのためのパネル



    //AdmobRectangle広告
    private RectangleBannerManager RM;




    //オブジェクト取得
    void Awake() {
        //シングルトン
        if (instance == null) {//まだ変数が空だったら
            instance = this;//自分を変数に入れる
        } else {//もう値が入ってたら
            Destroy(gameObject);//自分を削除
        }





        // StageNum must be set before Main loads, because it alone picks which stage child is
        // activated.
        RoomPanels = transform.FindChild("Stage" + StageOrder[StageNum]).gameObject;//RoompanelsObject取得
        RoomPanels.SetActive(true);//RoomPanelsObjectを有効化
        // Each child is one wall panel. A single child gives 0, and then the right button and
        // Room1Bg are hidden because there is no other wall to move to.
        StageRoomNum = RoomPanels.transform.childCount - 1;//子の数-1を取得
        if (StageRoomNum == 0) {//部屋の総数が1だったら
            RightBtn.SetActive(false);//右ボタンは無効化
            Room1Bg.SetActive(false);
        }


        //ゲーム初プレイだったらチュートリアル表示
        if (PlayerPrefs.GetInt("PLAYOKSTAGE", 0) == 0) {
            // PLAYOKSTAGE stays 0 until the first stage is cleared, so the tutorial opens on every
            // stage start until then.
            TutolialPanel.SetActive(true);
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {//言語が中国語(簡体字)だったら
                TutolialPanel.GetComponent<Animator>().SetTrigger("En");
            }
        }


        //広告管理オブジェクトを見つけたらタイトルのバナーを非表示に
        GameObject GetFBM = GameObject.Find("FooterBannerManager");
        // Key 1 hides the persistent footer banner while a stage is played; ShowNexts,
        // ShowGameOverNexts and StageSelect show it again with key 0.
        if (GetFBM != null) {
            GetFBM.GetComponent<FooterBannerManager>().BannerBtn(1);
        }
    }

    // Update is called once per frame
    void Update() {
        if (MoveItemNum != -1) {//掴んでる時
            MoveItem();
        }
    }





    //Idoボタンを押したときに呼ばれる
    public void PushIdoBtn(int key) {

        //ボタン情報が0だったら-1する
        if (key == 0) {
            // Key 0 steps one wall left and 1 steps one wall right. Any other key leaves WallNo
            // unchanged but still redraws.
            WallNo -= 1;
        } else if (key == 1) {
            WallNo += 1;
        }

        DisplayWall();//壁を表示する処理

    }




    //Doorボタンを押したときに呼ばれる
    public void PushDoorBtn() {
        // The door always advances one wall, the same as the right button.
        WallNo += 1;
        DisplayWall();//壁を表示する処理
    }




    //壁を表示する処理
    private void DisplayWall() {
        // Each wall shifts the panel row by -1000: 0 gives 0, 1 gives -1000 and 2 gives -2000.
        // Other values match no case and leave the layout as it was.
        switch (WallNo) {
            case 0: {//最初の壁
                    RoomPanels.transform.localPosition = new Vector3(0, 0, 0);

                    //1Btgはmax値と同じだったら無効化
                    RightBtn.SetActive(true);
                    LeftBtn.SetActive(false);

                    // Room1Bg sits at 1000 on the first wall and at 0 on the second, moving
                    // opposite to the panels.
                    Room1Bg.transform.localPosition = new Vector3(1000, 0, 0);

                    break;
                }

            case 1: {//2枚目の壁
                    RoomPanels.transform.localPosition = new Vector3(-1000, 0, 0);

                    //1Btnは0より小さかったら無効化
                    LeftBtn.SetActive(true);
                    RightBtn.SetActive(false);

                    Room1Bg.transform.localPosition = new Vector3(0, 0, 0);

                    break;
                }

            case 2: {//3枚目の壁
                    RoomPanels.transform.localPosition = new Vector3(-2000, 0, 0);
                    // Only the offset changes here, so the buttons keep the state that case 1 left
                    // them in.
                    break;
                }

        }
    }



    //アイテムを押したときに呼ばれる処理
    public void PushItem(string key) {
        //アイテムを５個持ってたら表示を変える
        if (ItemList[4] != null) {
            // Slots are packed from the front, so a filled slot 4 means all five are full. The
            // object stays in the scene and a notice panel opens instead.
            NoGetItemPanel.SetActive(true);
        } else {

            Sprite ItemSpr;
            // The clicked scene object's name is used for the sprite path under Resources/ItemImg
            // and is also the name stored in the list.
            ItemSpr = Resources.Load<Sprite>("ItemImg/" + key);

            GameObject GetItem = GameObject.Find(key).gameObject;//取得したオブジェクトを見つける
            GetItem.SetActive(false);//オブジェクトを非表示

            GetItemPanel.SetActive(true);//警告文表示
            GetItemImg.GetComponent<Image>().sprite = ItemSpr;
            GetItemImg.GetComponent<Image>().SetNativeSize();

            GetComponent<AudioSource>().PlayOneShot(GetItemClip);


            // Because of the packing, counting filled slots gives the first free index. For
            // example, two held items give count 2, so the new one goes to slot 2.
            int count = 0;
            for (int i = 0; i < ItemList.Length; i++) {
                if (ItemList[i] != null) {
                    count++;
                }
            }
            //アイテム格納
            ItemList[count] = key;//アイテム格納位置　これ書けばリストに格納できることを確認済み
            ItemListPos[count].GetComponent<Image>().enabled = true;
            ItemListPos[count].GetComponent<Image>().sprite = ItemSpr;


            //本だなから取ったらスペースの中を削除
            if (StageOrder[StageNum] == "Hondana") {
                // In the Hondana stage, each of the six UseItemManager.SpaceBookName entries that
                // occurs inside the picked name is blanked.
                for (int i = 0; i < UseItemManager.SpaceBookName.Length; i++) {
                    if (key.IndexOf(UseItemManager.SpaceBookName[i]) >= 0) {
                        UseItemManager.SpaceBookName[i] = string.Empty;
                    }
                }
            }

        }
    }





    //アイテムリストを押したときに呼ばれる処理
    public void PushDownItemList(int key) {
        // A drag starts here. The slot's resting position is saved, any old target is cleared, and
        // the slot's collider is enabled so ItemListManager can report overlaps.
        ItemInitialPos = ItemListPos[key].transform.position;//掴んだアイテムの初期位置を保存
        MoveItemNum = key;//掴んだアイテムのリスト番号を保存
        UseToItem = null;//使用対象アイテム情報を初期化
        ItemListPos[key].GetComponent<BoxCollider2D>().enabled = true;//BoxCollider2Dを有効化
    }



    //アイテム移動
    private void MoveItem() {
        Vector3 position;
        // The pointer's screen position is converted to world space, lifted 0.5 units, and given z
        // 0 so the item stays on the 2D plane.
        position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        position.y += 0.5f;
        position.z = 0;
        ItemListPos[MoveItemNum].transform.position = position;
    }





    //アイテムリストを離したときに呼ばれる処理
    public void PushUpItemList(int key) {
        // This line needs MoveItemNum before the next line clears it, so the two must keep this
        // order.
        ItemListPos[MoveItemNum].transform.position = ItemInitialPos;//初期位置に戻す
        MoveItemNum = -1;//掴んだアイテムのリスト番号の情報を初期化
        // With the collider off, ItemListManager stops reporting overlaps until the next drag.
        ItemListPos[key].GetComponent<BoxCollider2D>().enabled = false;//BoxCollider2Dを無効化



        //もし離した先に対象オブジェクトがあったらデバック表示と消去
        if (UseToItem != null) {
            //アイテムを使用して、trueが返ってきたら
            if (UseItem(ItemList[key], UseToItem)) {
                // Only a successful use consumes the item; a failed drop just leaves it back in
                // its slot.
                ItemList[key] = null;//配列を削除
                ItemListPos[key].GetComponent<Image>().enabled = false;

                // One slot was just nulled, so the list must be packed again before PushItem can
                // rely on counting.
                ResetItemList();//リストの情報を調整
            }
        }
    }





    //アイテムを使った処理
    private bool UseItem(string ByItem, string ToItem) {
        // Item, target and stage are matched here. Every match starts a coroutine or call on the
        // UseItemManager component beside this one.
        var UIM = GetComponent<UseItemManager>();
        bool UseFlag = false;

        Debug.Log(ByItem + "→" + ToItem);//使用アイテム情報を確認

        //Jarashi
        string[] JarashiList = {
                               "GodzillaSofa", "DriverWindow",
                                "NekojarashiSofa", "TakaedaHimo",
                                "DartsArrowKikyuu", "HasamiHimo" };

        //Kabehibi
        string[] KabehibiList = {
                                "HammerHibi", "TsuppariBouAna",
                                "TekkyuRedBtn", "CupRedBtn",
                                "CupWaterTsubomi"  };

        //Ori
        string[] OriList = {
                                "HouchoBBA", "TShirtBBA",
                                "HouchoMomo"};

        //Kintoun
        string[] KintounList = {
                               "Coin0Crane", "Coin1Crane", "CoinFakeCrane" };
        string[] KamidanaList = { "BatKamidana", "KintounKamidana", };

        //Sougan
        string[] SouganList = { "SouganKyoLeftWindow", "SouganKyoLWinMansion" };

        //Shoukan
        string[] ShoukanList = { "ChalkRedPreMahoujin", "ChalkWhitePreMahoujin", "ChalkRedCupWhite" };

        //全てのアイテムリストに対応するか
        string[][] Lists = {
                            JarashiList, KabehibiList,
                            OriList, KintounList, KamidanaList, SouganList, ShoukanList };
        for (int i = 0; i < Lists.Length; i++) {
            // A use is identified by joining the item and target names. For example, "Hammer"
            // dropped on "Hibi" gives "HammerHibi", which is in KabehibiList. A match starts the
            // UseItemManager coroutine of that exact name.
            if (0 <= System.Array.IndexOf(Lists[i], ByItem + ToItem)) {//対応した順番リストがあったら
                UIM.StartCoroutine(ByItem + ToItem);
                UseFlag = true;
            }
        }



        //本だな
        if (StageOrder[StageNum] == "Hondana" && ToItem.IndexOf("BookSpace") == 0) {
            // This assignment replaces UseFlag, so for a target whose name starts with BookSpace,
            // Book2Space's result alone decides whether the item is consumed.
            UseFlag = UIM.Book2Space(ByItem, ToItem);
        }

        //キキイッパツ
        if (StageOrder[StageNum] == "KikiIppatsu" && ToItem == "KikiIppatsu") {
            // The dragged item's name is passed as the coroutine's argument.
            UIM.StartCoroutine("UseSword", ByItem);
            UseFlag = true;
        }


        //キングオブガチャ
        if (StageOrder[StageNum] == "Gacha" && ByItem.IndexOf("Mahouseki") == 0) {
            // Here any item whose name starts with Mahouseki counts, whatever the target.
            UIM.StartCoroutine("MahousekiGacha");
            UseFlag = true;
        }


        // False leaves the item in the list.
        return UseFlag;//動いたらtrue
    }


    //アイテムリストの情報を調整する
    private void ResetItemList() {
        //リストを前詰め
        int ListCount = 0;
        // Example: ["A", null, "C", null, null] copies A to 0 and C to 1, giving ListCount 2. Slot
        // 2 still holds the stale "C", and the next step clears it.
        for (int i = 0; i < ItemList.Length; i++) {
            if (ItemList[i] != null) {
                ItemList[ListCount] = ItemList[i];//0に前詰め
                ListCount++;//前詰めしたら+1する
            }
        }
        //前詰めしてなかったら、詰めたあとのListCountの後ろは余りがあるので初期化
        ItemList[ListCount] = null;


        //UIを再度表示
        for (int i = 0; i < ItemList.Length; i++) {
            // All five slots are redrawn from the names, reloading each sprite by name.
            if (ItemList[i] != null) {
                ItemListPos[i].GetComponent<Image>().enabled = true;
                ItemListPos[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("ItemImg/" + ItemList[i]);
            } else {
                ItemListPos[i].GetComponent<Image>().enabled = false;
            }
        }


    }





    //猫が押されたら呼ばれる処理
    public void PushNeko() {
        // NekoGetFlag is public and starts false; taps on the cat do nothing until it is true.
        if (NekoGetFlag) {
            var Neko = GameObject.Find("Neko").gameObject;//猫の情報取得
            Destroy(Neko);//猫の削除

            // Sougan and Millionaire each hide one extra scene object when the cat is taken.
            if (StageOrder[StageNum] == "Sougan") {
                var SouganPanel = GameObject.Find("SouganPanel").gameObject;//SouganPanelの情報取得
                SouganPanel.SetActive(false);//SouganPanelを非表示
            }
            if (StageOrder[StageNum] == "Millionaire") {
                var PlayerSit = GameObject.Find("PlayerSit").gameObject;//PlayerSitの情報取得
                PlayerSit.SetActive(false);//PlayerSitを非表示
            }
            GetComponent<AudioSource>().PlayOneShot(GetNekoClip);

            GameUIs.SetActive(false);
            ClearPanel.SetActive(true);


            //ステージクリアをリアクトレビューを表示するのは一回だけ
            if (PlayerPrefs.GetInt("PLAYOKSTAGE", 0) >= 20 && PlayerPrefs.GetInt("REVIEWED", 0) == 0 && StageNum != 19) {
                // PLAYOKSTAGE is read here before this clear updates it, so 20 must already be
                // stored. REVIEWED stays 0 until ShowReview runs, and the final stage goes to the
                // ending instead.
                ShowReviewFlag = true;
                Invoke("ShowReview", 2.0f);//レビュー表示
            }


            //ゲームクリアしたら解放ステージ情報更新
            if (StageNum >= PlayerPrefs.GetInt("PLAYOKSTAGE", 0)) {
                // PLAYOKSTAGE holds one past the highest cleared stage index. With 3 stored,
                // clearing index 3 stores 4, while replaying index 1 leaves it at 3.
                PlayerPrefs.SetInt("PLAYOKSTAGE", StageNum + 1);
                PlayerPrefs.Save();
            }

            // The final stage skips the next-stage buttons and goes to the ending.
            if (StageNum == 19) {//全ステージやり終えてるなら
                StartCoroutine("ShowEnding");
            } else {
                Invoke("ShowNexts", 2.0f);
            }



        }
    }



    //ClearNextsを表示
    private void ShowNexts() {
        ClearPanel.GetComponent<Animator>().SetTrigger("FadeWhite");

        //評価のパネルは最初はバナーを見せなくて良いので
        if (ShowReviewFlag == false) {
            //ゲームクリア後にバナー表示
            RM = GetComponent<RectangleBannerManager>();
            // This is skipped when the review panel is scheduled; closing or using that panel
            // shows the rectangle banner instead.
            RM.BannerBtn(0);
        }

        //5ステージクリアしたら表示
        InsteNum += 1;
        // InsteNum is static, so it counts clears across reloads of Main. With 5 or more clears,
        // at least 9 stored in PLAYOKSTAGE and no review pending, an interstitial is offered.
        // InsteManager resets InsteNum only when an ad is actually shown.
        if (InsteNum >= 5 && PlayerPrefs.GetInt("PLAYOKSTAGE", 0) >= 9 && ShowReviewFlag == false) {
            GetComponent<InsteManager>().ShowInsteBtn();
        }


        //広告管理オブジェクトを見つけたらタイトルのバナーを表示に
        GameObject GetFBM = GameObject.Find("FooterBannerManager");
        if (GetFBM != null) {
            GetFBM.GetComponent<FooterBannerManager>().BannerBtn(0);
        }


        ClearNexts.SetActive(true);
    }


    //Ending
    private IEnumerator ShowEnding() {

        // After 3 s, the ads are removed and the BlackHub scene is loaded.
        yield return new WaitForSeconds(3.0f);

        AdsDestroy();

        FadeManager.Instance.LoadLevel("BlackHub", 0.8f);
    }



    //ゲームオーバーパネルを表示
    public void ShowGameOver(string PlayerImg) {
        GameUIs.SetActive(false);
        var Neko = GameObject.Find("Neko");
        if (Neko != null) {
            // The cat may already be gone, hence the null check.
            Neko.gameObject.SetActive(false);
        }
        GetComponent<AudioSource>().PlayOneShot(GameOverClip);
        GameOverPanel.SetActive(true);
        GameOverPanel.GetComponent<Animator>().SetTrigger("FadeBlack");

        //プレイヤー画像がnullじゃなかったら代入
        if (PlayerImg != null) {
            // A null PlayerImg keeps the sprite already on GOPlayerImg. Otherwise
            // Resources/PlayerImg/ plus the name is loaded, shown at native size and scaled to
            // 1.2.
            GOPlayerImg.GetComponent<Image>().sprite = Resources.Load<Sprite>("PlayerImg/" + PlayerImg);
            GOPlayerImg.GetComponent<Image>().SetNativeSize();
            GOPlayerImg.transform.localScale = new Vector3(1.2f, 1.2f, 0);
        }

        // The banners and next buttons wait 2 s, the same delay ShowNexts uses after a clear.
        Invoke("ShowGameOverNexts", 2.0f);
    }



    //ゲームオーバー時にバナー広告を表示
    private void ShowGameOverNexts() {
        RM = GetComponent<RectangleBannerManager>();
        RM.BannerBtn(0);

        //広告管理オブジェクトを見つけたらタイトルのバナーを表示に
        GameObject GetFBM = GameObject.Find("FooterBannerManager");
        if (GetFBM != null) {
            GetFBM.GetComponent<FooterBannerManager>().BannerBtn(0);
        }

        GameOverNexts.SetActive(true);
    }



    //チュートリアルボタンを押したとき
    public void PushTutoBtn(int key) {
        //チュートリアルパネルと消すための矩形を有効化する
        if (key == 0) {
            // Turning the panel off and on restarts it from its enabled state. The close button is
            // switched on only for this manual reopen.
            TutolialPanel.SetActive(false);
            TutolialPanel.SetActive(true);
            TutolialPanel.transform.FindChild("Bg/CloseBtn").gameObject.SetActive(true);
        } else {//無効化
            TutolialPanel.SetActive(false);
        }
    }



    //その他のボタンを押したとき
    public void OtherBtn(string key) {
        // UI buttons pass these string keys; an unknown key does nothing.
        switch (key) {

            case "CloseGetItemPanel": {
                    GetItemPanel.SetActive(false);
                    break;
                }
            case "CloseNoGetItemPanel": {
                    NoGetItemPanel.SetActive(false);
                    break;
                }


            case "Menu": {
                    MenuPanel.SetActive(true);
                    break;
                }
            case "CloseMenuPanel": {
                    MenuPanel.SetActive(false);
                    break;
                }
            case "CloseTutoPanel": {
                    TutolialPanel.SetActive(false);
                    break;
                }



            case "CloseReviewPanel": {
                    //やめるボタンでレビュー先に行くこともあるので、やめるときも表示しなくちゃ
                    RM = GetComponent<RectangleBannerManager>();
                    RM.BannerBtn(0);

                    ReviewPanel.SetActive(false);


                    break;
                }




            case "Sound": {
                    // The BGM object's volume toggles between 0 and 0.4, and SoundIcon index 1 or
                    // 0 shows the state.
                    if (SoundFlag) {//ソーンドがオンだったら
                        SoundIconObj.GetComponent<Image>().sprite = SoundIcon[1];//アイコンオフに
                        GameObject BgmManagerObj = GameObject.Find("BgmManager").gameObject;
                        BgmManagerObj.GetComponent<AudioSource>().volume = 0.0f;//オフ
                        SoundFlag = false;

                    } else {
                        SoundIconObj.GetComponent<Image>().sprite = SoundIcon[0];//アイコンオンに
                        GameObject BgmManagerObj = GameObject.Find("BgmManager").gameObject;
                        BgmManagerObj.GetComponent<AudioSource>().volume = 0.4f;//オン
                        SoundFlag = true;
                    }
                    break;
                }



            case "StageSelect": {

                    // Before the scene changes, the rectangle banner and interstitial are
                    // destroyed and the footer banner is shown again.
                    AdsDestroy();

                    //広告管理オブジェクトを見つけたらタイトルのバナーを表示に
                    GameObject GetFBM = GameObject.Find("FooterBannerManager");
                    if (GetFBM != null) {
                        GetFBM.GetComponent<FooterBannerManager>().BannerBtn(0);
                    }

                    FadeManager.Instance.LoadLevel("StageSelect", 0.2f);
                    break;
                }
            case "Home": {
                    AdsDestroy();
                    // Unlike StageSelect, Home leaves the footer banner as it is.
                    FadeManager.Instance.LoadLevel("Title", 0.2f);

                    break;
                }

            case "Retry": {
                    AdsDestroy();
                    // StageNum is unchanged, so reloading Main rebuilds the same stage.
                    FadeManager.Instance.LoadLevel("Main", 0.2f);
                    break;
                }
            case "Next": {
                    // StageNum is static, so the incremented value survives the reload and Awake
                    // builds the next stage.
                    StageNum += 1;//次のステージへ行く
                    AdsDestroy();

                    //ボタンを誤連打対策
                    var NextBtn = GameObject.Find("NextBtn").gameObject;
                    // Disabling the Button stops a second tap from running this case again and
                    // adding one more to StageNum.
                    NextBtn.GetComponent<Button>().enabled = false;

                    FadeManager.Instance.LoadLevel("Main", 0.2f);
                    break;
                }

        }
    }

    
    //レビュー表示
    private void ShowReview() {
        // REVIEWED is written before the panel opens, so the prompt appears once, whether the
        // player reviews or closes it.
        PlayerPrefs.SetInt("REVIEWED", 1);
        PlayerPrefs.Save();
        ReviewPanel.SetActive(true);
    }


    //レビュー先に行くボタン
    public void PushReviewBtn() {
        //　新規の書き方
        string url_APPStore = "https://itunes.apple.com/app/idYOUR_APP_ID";
        string url_Google = "https://play.google.com/store/apps/details?id=jp.fentemex.WhereIsCat";
        // Opens the Google Play listing, then closes the panel and shows the rectangle banner that
        // ShowNexts skipped.
        Application.OpenURL(url_Google);
        ReviewPanel.SetActive(false);

        //ゲームクリア後にバナー広告を表示
        RM = GetComponent<RectangleBannerManager>();
        RM.BannerBtn(0);
    }




    //シーン移動する前に広告を削除するための処理
    private void AdsDestroy() {
        //ゲームクリア後にバナー削除
        RM = GetComponent<RectangleBannerManager>();
        // Key 2 destroys the rectangle banner and SceneMove destroys the interstitial. Every scene
        // change started from this class calls this method first.
        RM.BannerBtn(2);

        //インステ広告を削除
        GetComponent<InsteManager>().SceneMove();
    }
}
