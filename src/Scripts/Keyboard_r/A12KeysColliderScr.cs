/*
 * Records whether this collider is being touched: press and drag-over set isPressed, release and
 * drag-out clear it, and the owning key polls that flag.
 */
using UnityEngine;

public class A12KeysColliderScr : MonoBehaviour {
	
	public bool isPressed=false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {		

	}
	
	void OnPress (bool pressed) {
		if (pressed) {
			isPressed=true;
		} else {
			isPressed=false;
		}
	}
	
	void OnDragOver () {
		isPressed=true;
	}
	
	void OnDragOut () {
		isPressed=false;
	}	
}
