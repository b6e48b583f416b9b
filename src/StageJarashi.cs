/*
 * Attaches to a stage with only an empty Start and no fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageJarashi : MonoBehaviour {
	 	void Start () {

	}
}
