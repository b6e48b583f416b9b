/*
 * Removes its object on Japanese devices, so it shows only in other languages.
 */
using UnityEngine;

public class LocaliseJaFalse : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
        if (Application.systemLanguage == SystemLanguage.Japanese) {
            Destroy(gameObject);
        }

    }
}
