/*
 * A button next to the sibling "VerticalSliderB_slider" that works in one of two modes.
 * ScrInitMute sets mute mode, where a press toggles the muted state and the off texture shows
 * while muted or while the slider is at 0. Otherwise a press sets the slider to the preset from
 * ScrInitOther. Tex_on is read from the UITexture at Start.
 */
using UnityEngine;

public class SliderButtonScript : MonoBehaviour {
	
	public bool isMuteStat_sv {
		get {
			return(isMuteStat);
		}
	}

	Texture Tex_on;
	Texture Tex_off;
	Texture Tex_new;

	bool isMute = false;
	bool isMuteStat = false;

	float V_value = 0;

	// Use this for initialization
	public void ScrInitMute (Texture T_off) {
		Tex_off = T_off;
		isMute = true;
	}

	public void ScrInitOther (float V_val) {
		V_value = V_val;
	}

	void Start () {
		Tex_on = this.GetComponent<UITexture>().mainTexture;
	}
		
	void Update () {
		if (isMute) {
			if (isMuteStat) {
				if (this.GetComponent<UITexture>().mainTexture != Tex_off) {
					Tex_new = Tex_off;
				}
			} else {
				if ((this.transform.parent.FindChild("VerticalSliderB_slider").GetComponent<UISlider>().value == 0)&&(this.GetComponent<UITexture>().mainTexture != Tex_off)) {
					Tex_new = Tex_off;
				}
				if ((this.transform.parent.FindChild("VerticalSliderB_slider").GetComponent<UISlider>().value != 0)&&(this.GetComponent<UITexture>().mainTexture != Tex_on)) {
					Tex_new = Tex_on;
				}
			}
		}
	}

	void FixedUpdate () {
		if ((isMute)&&(Tex_new != null)) {
			this.GetComponent<UITexture>().mainTexture = Tex_new;
		}
	}

	void OnPress (bool pressed) {
		if (pressed) {
			if (isMute) {
				// Presses are ignored while the slider is at 0, so the mute state cannot change
				// there.
				if (this.transform.parent.FindChild("VerticalSliderB_slider").GetComponent<UISlider>().value != 0) {
					isMuteStat = !isMuteStat;
				}
			} else {
				this.transform.parent.FindChild("VerticalSliderB_slider").GetComponent<UISlider>().value = V_value;
			}
		}
	}
}
