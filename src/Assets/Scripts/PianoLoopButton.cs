/*
 * A looping sound button that toggles its active state on press, and turning it on switches off
 * every sibling under the same parent. Update eases the volume toward 1 while active and not
 * recording, and toward 0 otherwise. The volume is scaled by the alpha of a UIWidget three parents
 * up. Texture changes are queued in Tex_new and applied in FixedUpdate.
 */
using UnityEngine;

public class PianoLoopButton : MonoBehaviour {
	
	public bool isActive_sv {
		set {
			isActive = value;
			if (isActive) {
				foreach (Transform trn in this.gameObject.transform.parent) {
					if (this.gameObject != trn.gameObject) {
						// Passing false skips the sibling loop, so this does not recurse back.
						trn.gameObject.GetComponent<PianoLoopButton>().isActive_sv = false;
					}
				}
			}
			if (isActive) {
				Tex_new = Tex_on;
			} else {
				Tex_new = Tex_off;
			}
		}
	}

	public Texture Tex_on;
	Texture Tex_off;
	Texture Tex_new = null;

	bool isActive;

	float V_volume;
	GameObject Obj_cat;

	// Use this for initialization
	void Awake () {
		Tex_off = this.GetComponent<UITexture>().mainTexture;
		Obj_cat = GameObject.Find("Cat_head");
		this.audio.loop = true;
	}
	
	void FixedUpdate () {
		if (Tex_new != null) {
			this.GetComponent<UITexture>().mainTexture = Tex_new;
			Tex_new = null;
		}
		// Playback also restarts here while the cat head clip longer than 2 seconds is playing.
		if ((V_volume > 0)&&(Obj_cat.audio.isPlaying)&&(Obj_cat.audio.clip.length > 2)) {
			this.audio.volume = V_volume * this.transform.parent.parent.parent.GetComponent<UIWidget>().alpha;
			if (!this.audio.isPlaying) {
				this.audio.Play();
			}
		}
	}

	void OnPress (bool pressed) {
		if (pressed) {
			isActive_sv = !isActive;
		}
	}

	void Update () {
		if (isActive&&(!GameObject.Find("UI Root").GetComponent<LAFM_MainScr>().isRecording_sv)) {
			// Steps of 0.1 reach 1 in about ten frames. Float drift can overshoot slightly, and
			// the next frame clamps it.
			if (V_volume < 1) {
				V_volume += 0.1f;
			} else {
				V_volume = 1;
			}
		} else {
			if (V_volume > 0) {
				V_volume -= 0.1f;
			} else {
				V_volume = 0;
			}
		}
		if (V_volume > 0) {
			if (!this.audio.isPlaying) {
				this.audio.Play();
			}
		}
		// After ten decrements the value may be a tiny negative rather than 0, so Stop can come
		// one frame later, after the clamp.
		if (V_volume == 0) {
			if (this.audio.isPlaying) {
				this.audio.Stop();
			}
		}
		this.audio.volume = V_volume * (this.transform.parent.parent.parent.GetComponent<UIWidget>().alpha);
	}
}
