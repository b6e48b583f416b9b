/*
 * Owns the Main scene's rectangle AdMob banner, on the GameManager object. Awake requests a medium
 * rectangle at the centre and hides it, so that it shows only when GameManager asks: after a clear
 * or a game over with key 0, and destroyed with key 2 before every scene change.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class RectangleBannerManager : MonoBehaviour {

    //Admobバナー
    public string Android_Rectangle;
    public string ios_Rectangle;
    public BannerView bannerView;



    void Awake() {
        //バナーリクエスト
        RequestBanner();

        // A loaded banner shows at once, so it is hidden until GameManager shows it.
        bannerView.Hide();
    }


    //バナーをリクエスト
    public void RequestBanner() {

        //広告IDの設定
        string bannerId = Android_Rectangle;

        // 中央に矩形バナー
        bannerView = new BannerView(bannerId, AdSize.MediumRectangle, AdPosition.Center);

        // 広告リクエストを作成
        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();

        // バナーの読み込み
        bannerView.LoadAd(request);
    }


    //バナー広告のメソッド[0]表示 [1]非表示 [2]破棄 [3]リクエスト
    public void BannerBtn(int key) {
        // The same keys as FooterBannerManager.BannerBtn.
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
