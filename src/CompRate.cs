/*
 * Shows the completion percentage on this object's Text. It counts the PlayerPrefs flags GIM0 to
 * GIM31 that equal 1 and turns the count into a share of 32. The number is prefixed with a label
 * in the device language.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompRate : MonoBehaviour {

	// Use this for initialization
	void Start () {
        



        int ClearGetCount = 0;
        // Missing keys read as 0, so a flag that was never written counts as unset.
        for (int i = 0; i < 32; i++) {
            if (PlayerPrefs.GetInt("GIM" + i, 0) == 1) {
                ClearGetCount++;
            }
        }

        // For example, 8 set flags give 25, and 5 give 15.625, which the "F0" format prints as 16.
        float CompRateNum = ((float)ClearGetCount / 32) * 100.0f;



        string CompRateStr = LocalizeStr();
        // The result reads as label, colon, whole number and percent sign, with no space after the
        // colon.
        GetComponent<Text>().text = CompRateStr + ":" + CompRateNum.ToString("F0") + "%";

    }


    private string LocalizeStr() {
        string CompletionRate = "Game Completion Rate";

        // Ten system languages get their own label; every other language keeps the English default
        // set above.
        switch (Application.systemLanguage) {
            case SystemLanguage.Japanese: {
                    CompletionRate = "ゲームコンプリート率";
                    break;
                }
            case SystemLanguage.ChineseSimplified: {
                    CompletionRate = "游戏完成率";
                    break;
                }
            case SystemLanguage.ChineseTraditional: {
                    CompletionRate = "遊戲完成率";
                    break;
                }
            case SystemLanguage.Spanish: {
                    CompletionRate = "Tasa de finalización del juego";
                    break;
                }
            case SystemLanguage.French: {
                    CompletionRate = "Taux d'achèvement du jeu";
                    break;
                }
            case SystemLanguage.German: {
                    CompletionRate = "Spielabschluss";
                    break;
                }
            case SystemLanguage.Arabic: {
                    CompletionRate = "ةبعللا زاجنإ لدعم";
                    break;
                }
            case SystemLanguage.Portuguese: {
                    CompletionRate = "Taxa de conclusão do jogo";
                    break;
                }
            case SystemLanguage.Russian: {
                    CompletionRate = "Уровень завершения игры";
                    break;
                }
            case SystemLanguage.Korean: {
                    CompletionRate = "게임 완료율";
                    break;
                }
            default: {
                    break;
                }
        }

        return CompletionRate;
    }

}
