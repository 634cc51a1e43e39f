/*
 * A key that asks the QsilophoneMain three parents up to play sound V_snd when it becomes pressed.
 * Dragging onto the key also counts as a press. Tex_on shows while the key is held, with the
 * texture swap applied in FixedUpdate.
 */
using UnityEngine;

public class QsilophoneKey : MonoBehaviour {
	
	public Texture Tex_on;
	Texture Tex_off;
	Texture Tex_new;

	bool isPressed = false;
	bool isPressed_old = false;

	public int V_snd;

	// Use this for initialization
	void Start () {
		Tex_off = this.GetComponent<UITexture>().mainTexture;	
	}
	
	// Update is called once per frame
	void Update () {
		if (isPressed) {
			// Comparing with last frame's state plays the sound once per press, not every frame it
			// stays held.
			if (!isPressed_old) {
				this.transform.parent.parent.parent.GetComponent<QsilophoneMain>().PlaySnd(V_snd);
			}
			if (this.GetComponent<UITexture>().mainTexture != Tex_on) {
				Tex_new = Tex_on;
			}
		} else {
			if (this.GetComponent<UITexture>().mainTexture != Tex_off) {
				Tex_new = Tex_off;
			}
		}
		isPressed_old = isPressed;
	}

	void FixedUpdate () {
		if (Tex_new != null) {
			this.GetComponent<UITexture>().mainTexture = Tex_new;
			Tex_new = null;
		}
	}

	void OnPress (bool pressed) {
		if (pressed) {
			isPressed = true;
		} else {
			isPressed = false;
		}
	}

	void OnDragOver () {
		isPressed = true;
	}

	void OnDragOut () {
		isPressed = false;
	}
}
