// A scene component of the player: it stands for the screen buttons' wiring that the Unity scene held.
using UnityEngine;

public class ScreenButton : MonoBehaviour {

	public int V_state;

	void OnPress (bool pressed) {
		if (pressed) {
			GameObject.Find("UI Root").GetComponent<MainGameScript>().SetState(V_state);
		}
	}
}
