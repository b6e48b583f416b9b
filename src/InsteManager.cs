/*
 * Keeps one AdMob interstitial loaded for the stage scene. It requests an ad on Awake. Whenever
 * the ad closes, fails to load or takes the player out of the app, it destroys the ad and requests
 * a fresh one. GameManager calls ShowInsteBtn after enough clears and calls SceneMove before
 * leaving the scene.
 */
using UnityEngine;
using GoogleMobileAds.Api;//Asetのダウンロードの際に格納したファイル

public class InsteManager : MonoBehaviour {

    //Admobバナー
    public string Android_Interstitial;
    public string ios_Interstitial;

    //Admobインステ
    private InterstitialAd interstitial;



    void Awake() {
        RequestInterstitial();//インステ広告の取得
    }

    //インステ広告の取得
    public void RequestInterstitial() {

        //ID
        string BannerID = Android_Interstitial;

        // A new InterstitialAd is built per request, so the field always refers to the latest ad,
        // and the three handlers are attached to that object.
        interstitial = new InterstitialAd(BannerID);
        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();

        //イベントを登録する
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        interstitial.LoadAd(request);

    }



    //広告を閉じたときの処理
    private void HandleInterstitialClosed(object sender, System.EventArgs args) {

        // All three handlers run the same steps: destroy the finished ad and start loading a
        // replacement, so one is ready for the next offer.
        if (interstitial != null) {
            interstitial.Destroy();
        }

        RequestInterstitial();
    }



    //広告を読み込めなかったときの処理
    private void HandleInterstitialFailedToLoad(object sender, System.EventArgs args) {

        if (interstitial != null) {
            interstitial.Destroy();
        }

        RequestInterstitial();
    }



    //広告からアプリを離れたときの処理
    private void HandleInterstitialLeftApplication(object sender, System.EventArgs args) {

        if (interstitial != null) {
            interstitial.Destroy();
        }

        RequestInterstitial();
    }



    //イベントボタンが押されたら表示
    public void ShowInsteBtn() {
        // If no ad has loaded, nothing is shown and InsteNum keeps counting, so the next clear
        // tries again.
        if (interstitial.IsLoaded()) {
            GameManager.InsteNum = 0;//頻繁に出ないように5で表示を初期化

            interstitial.Show();
        }
    }



    //シーン移動の際に呼ばれる
    public void SceneMove() {
        // Called from GameManager.AdsDestroy just before a scene load.
        interstitial.Destroy();//インターステイトから削除
    }

}
