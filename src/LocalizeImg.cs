/*
 * On Japanese devices, puts ImageJP on the Image at native size; other languages keep the sprite
 * already set.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeImg : MonoBehaviour
{
    public Sprite ImageJP;

  // Use this for initialization
    void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            Image I = GetComponent<Image>();
            I.sprite = ImageJP;
            I.SetNativeSize();

        }
    }
	
	// Update is called once per frame
	void Update()
    {
	
	}
}
