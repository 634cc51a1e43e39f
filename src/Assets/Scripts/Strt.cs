/*
 * Disables screen sleep, then loads the scene at build index 1.
 */
using UnityEngine;

public class Strt : MonoBehaviour {

	void Start () {
		Screen.sleepTimeout = -1;
		Application.LoadLevel(1);
	}
	
	void Update () {	
	}
}
