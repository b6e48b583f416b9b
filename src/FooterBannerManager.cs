/*
 * Owns the footer AdMob banner that outlives scene changes. Awake keeps the object across loads
 * and requests a bottom smart banner. GameManager finds the object by name and drives the banner
 * through BannerBtn.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class FooterBannerManager : MonoBehaviour {

    //Admobバナー
    public string Android_Banner;
    public string ios_Banner;
    public BannerView bannerView;



    void Awake() {
        // Because the object survives scene loads,
        // GameManager.GameObject.Find("FooterBannerManager") can reach the same banner from the
        // stage scene.
        DontDestroyOnLoad(this);

        //バナーリクエスト
        RequestBanner();
    }


    //バナーをリクエスト
    public void RequestBanner() {

        //広告IDの設定
        string bannerId = Android_Banner;

        // バナーサイズと表示位置([0]上 , [1]下 , [2]左 , [3]右 , [4]左上 , [5]右上　, [6]左下 , [7]右下)
        bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Bottom);

        // 広告リクエストを作成
        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();

        // バナーの読み込み
        bannerView.LoadAd(request);
    }


    //バナー広告のメソッド[0]表示 [1]非表示 [2]破棄 [3]リクエスト
    public void BannerBtn(int key) {
        // Key 0 shows, 1 hides, 2 destroys, and 3 creates and loads a new BannerView. Other values
        // do nothing. Keys 0 to 2 act on whichever banner was created last.
        switch (key) {
            case 0: {
                    bannerView.Show();
                    break;
                }
            case 1: {
                    bannerView.Hide();
                    break;
                }
            case 2: {
                    bannerView.Destroy();
                    break;
                }
            case 3: {
                    RequestBanner();
                    break;
                }
        }
    }









}
