/*
 * Maps one or two physical keys onto a key's child collider by sending it the same OnPress
 * messages a touch would. Keyboard input and touches therefore share A12KeysColliderScr's state.
 */
using UnityEngine;

public class A12KeysKeyboard : MonoBehaviour {
	
	public KeyCode	V_key;
	public KeyCode	V_key2;
	
	/// <summary>
	/// Remembers that a press was sent, so each key-down sends one press and only a later key-up
	/// sends the release.
	/// </summary>
	private bool	isPressed=false;
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		// With V_key2 set to None, only V_key is checked. Otherwise either key starts a press and
		// either key's release ends it; for example, hold both keys, let go of one, and the key is
		// released.
		if (V_key2==KeyCode.None) {
			
			if (isPressed) {
				if (Input.GetKeyUp(V_key)) {
					transform.FindChild("12Keys_key_collider1").gameObject.SendMessage("OnPress",false,SendMessageOptions.DontRequireReceiver);
					isPressed=false;
				}
			} else {
				if (Input.GetKeyDown(V_key)) {
					transform.FindChild("12Keys_key_collider1").gameObject.SendMessage("OnPress",true,SendMessageOptions.DontRequireReceiver);
					isPressed=true;
				}		
			}
		} else {
			if (isPressed) {
				if (Input.GetKeyUp(V_key) || Input.GetKeyUp(V_key2)) {
					transform.FindChild("12Keys_key_collider1").gameObject.SendMessage("OnPress",false,SendMessageOptions.DontRequireReceiver);
					isPressed=false;
				}
			} else {
				if (Input.GetKeyDown(V_key) || Input.GetKeyDown(V_key2)) {
					transform.FindChild("12Keys_key_collider1").gameObject.SendMessage("OnPress",true,SendMessageOptions.DontRequireReceiver);
					isPressed=true;
				}		
			}			
		}
		
	}
}
