/*
 * Fades the play button out while LAFM_MainScr on UI Root reports recording. It fades back in once
 * Cat_head's audio has a clip and RecordButton is nearly invisible. It shows Tex_on while that
 * audio plays, and a press starts or stops it.
 */
using UnityEngine;

public class PlayButtonScr : MonoBehaviour {

	float V_a;
	bool isAvailable;

	public Texture Tex_on;
	Texture Tex_off;
	Texture Tex_new;

	// Use this for initialization
	void Start () {
		Tex_off = this.GetComponent<UITexture>().mainTexture;
	}
	
	void FixedUpdate () {
		if (Tex_new != null) {
			// Applies the texture Update queued, then clears it so it is set once.
			this.GetComponent<UITexture>().mainTexture = Tex_new;
			Tex_new = null;
		}
	}

	void Update () {
		if (GameObject.Find("UI Root").GetComponent<LAFM_MainScr>().isRecording_sv) {
			isAvailable = false;
			if (V_a > 0) {
				// At 0.05 per frame, a full fade takes about 20 frames.
				V_a -= 0.05f;
			}
			this.GetComponent<UIWidget>().alpha = V_a;
		} else {
			if ((GameObject.Find("Cat_head").audio.clip != null)&&(GameObject.Find("RecordButton").GetComponent<UIWidget>().alpha < 0.1f)) {
				isAvailable = true;
			}
			if (isAvailable) {
				if (V_a < 1) {
					V_a += 0.05f;
				}
			}
			this.GetComponent<UIWidget>().alpha = V_a;
		}
		if (GameObject.Find("Cat_head").audio.isPlaying) {
			if (this.GetComponent<UITexture>().mainTexture != Tex_on) {
				Tex_new = Tex_on;
			}
		} else {
			if (this.GetComponent<UITexture>().mainTexture != Tex_off) {
				Tex_new = Tex_off;
			}
		}
	}

	void OnPress (bool pressed) {
		// A press counts only when alpha is at least 0.95.
		if ((pressed)&&(isAvailable)&&(this.GetComponent<UIWidget>().alpha >= 0.95f)) {
			if (!GameObject.Find("Cat_head").audio.isPlaying) {
				GameObject.Find("Cat_head").audio.Play();
				GameObject.Find("RecordButton").GetComponent<LAFM_ButtonSample>().V_state = 2;
				Debug.Log("Play");
			} else {
				GameObject.Find("Cat_head").audio.Stop();
			}
		}
	}
}
