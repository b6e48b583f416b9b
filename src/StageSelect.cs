/*
 * Builds the stage-select grid in Start, enabling buttons up to the saved unlocked count and
 * wiring each one to a two-tap selection. The first tap on a button highlights it and shows its
 * preview in CanvasBg. A second tap on the same button stores the index in GameManager.StageNum
 * and fades to Main. Each scene change destroys the MyAppIconAdCanvas object found in Start before
 * loading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class StageSelect : MonoBehaviour {

    public GameObject Btns;
    public GameObject CanvasBg;
    public Sprite[] SquareBtn;
    /// <summary>
    /// Only indices below StageMax are filled in Start; the rest stay null.
    /// </summary>
    GameObject[] StageBtn;

    public GameObject DefaultInts;

    GameObject MyAppIconObj;

    /// <summary>
    /// -1 means nothing has been selected yet.
    /// </summary>
    int PreSelectNum = -1;

    void Start ()
    {
        StageBtn = new GameObject[Btns.transform.childCount];

        // 現在のプレイ可能マス数
        int StageMax = PlayerPrefs.GetInt("PLAYOKSTAGE", 0) + 1;
        if (StageMax > Btns.transform.childCount)
        {
            StageMax = Btns.transform.childCount;
        }

        for (int i = 0; i < StageMax; i++)
        {
            // Children must be named by their index: 0, 1, 2 and so on.
            StageBtn[i] = Btns.transform.FindChild(i + string.Empty).gameObject;
            StageBtn[i].GetComponent<Image>().color = Color.white;
            StageBtn[i].GetComponent<Button>().enabled = true;
            StageBtn[i].transform.FindChild("Text").gameObject.SetActive(true);

            // The copy gives each lambda its own index, because a for loop's variable is shared
            // across iterations.
            int n = i;
            StageBtn[i].GetComponent<Button>().onClick.AddListener(() =>
            {
                PreSelect(n);
            });
        }

        if (GameObject.Find("MyAppIconAdCanvas") != null)
        {
            MyAppIconObj = GameObject.Find("MyAppIconAdCanvas").gameObject;
            GameObject MyAppIconImg = MyAppIconObj.transform.FindChild("MyAppIconAd/RawImage0").gameObject;
            GameObject MyAppIconPos = MyAppIconObj.transform.FindChild("MyAppIconAd/StageSelectPos").gameObject;
            MyAppIconImg.transform.position = MyAppIconPos.transform.position;
        }

    }

    void PreSelect(int key)
    {
        // A second tap starts the stage, but the code below still runs and re-highlights the same
        // button during the fade.
        if (PreSelectNum == key)
        {
            GoMain(key);
        }

        if (PreSelectNum != -1)
        {
            StageBtn[PreSelectNum].GetComponent<Image>().sprite = SquareBtn[0];
            StageBtn[PreSelectNum].GetComponent<Animator>().SetBool("Selected", false);
            // Previews are named "Stage" plus GameManager.StageOrder at the button index, so which
            // preview appears follows that mapping.
            CanvasBg.transform.FindChild("Stage" + GameManager.StageOrder[PreSelectNum]).gameObject.SetActive(false);
        }
        else
        {
            // DefaultInts is hidden only on the first selection, the one time PreSelectNum is -1.
            DefaultInts.SetActive(false);
        }

        StageBtn[key].GetComponent<Image>().sprite = SquareBtn[1];
        StageBtn[key].GetComponent<Animator>().SetBool("Selected", true);
        CanvasBg.transform.FindChild("Stage" + GameManager.StageOrder[key]).gameObject.SetActive(true);

        PreSelectNum = key;
    }

    void GoMain(int key)
    {
        Destroy(MyAppIconObj);
        GameManager.StageNum = key;
        FadeManager.Instance.LoadLevel("Main", 0.2f);
    }

    public void PushBack()
    {
        Destroy(MyAppIconObj);
        FadeManager.Instance.LoadLevel("Title", 0.2f);
    }

    public void Debug()
    {
        Destroy(MyAppIconObj);
        FadeManager.Instance.LoadLevel("Ending", 0.2f);
    }
}
