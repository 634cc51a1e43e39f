/*
 * Maps a UISlider child's 0–1 position to Value and back. With isMute it uses a volume curve and
 * an optional mute button; otherwise it uses a two-segment linear range around V_other_midle. When
 * Str_par is set, Value is loaded from PlayerPrefs in Awake and saved every frame. isHideButton
 * destroys the button child and mirrors the slider's anchor into its place.
 */
using UnityEngine;

public class SliderMainScript : MonoBehaviour {

	public bool isHideButton;
	public bool isMute;
	
	public Texture Tex_mute_off;

	public float V_other_value = 0.5f;
	public float V_other_min = -1;
	public float V_other_max = 1;
	public float V_other_midle;
	
	public float Value;

	public string Str_par = string.Empty;

	void Awake () {
		if (Str_par.Length > 0) {
			// PlayerPrefs.GetFloat returns 0 for a missing key, so a new key starts at Value 0.
			SetValue(PlayerPrefs.GetFloat(Str_par));
		}
		if (isHideButton) {
			Destroy(this.transform.FindChild("VerticalSliderB_button").gameObject);
			GameObject slidObj = this.transform.FindChild("VerticalSliderB_slider").gameObject;
			// A slider wider than tall is treated as horizontal and gets its left anchor mirrored;
			// otherwise its bottom anchor is mirrored.
			if (slidObj.GetComponent<UIWidget>().width > slidObj.GetComponent<UIWidget>().height) {
				slidObj.GetComponent<UIWidget>().leftAnchor.absolute = -slidObj.GetComponent<UIWidget>().rightAnchor.absolute;
			} else {
				slidObj.GetComponent<UIWidget>().bottomAnchor.absolute = -slidObj.GetComponent<UIWidget>().topAnchor.absolute;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		if (isMute) {
			this.transform.FindChild("VerticalSliderB_button").GetComponent<SliderButtonScript>().ScrInitMute(Tex_mute_off);
		} else {
			this.transform.FindChild("VerticalSliderB_button").GetComponent<SliderButtonScript>().ScrInitOther(V_other_value);			
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (isMute) {
			// Exponent 1.75 bends the response, so slider 0.5 gives Value of about 0.297.
			Value = Mathf.Pow(this.transform.FindChild("VerticalSliderB_slider").GetComponent<UISlider>().value, 1.75f);
			if ((!isHideButton)&&(this.transform.FindChild("VerticalSliderB_button").GetComponent<SliderButtonScript>().isMuteStat_sv)) {
				Value = 0;
			}
		} else {
			if (this.transform.FindChild("VerticalSliderB_slider").GetComponent<UISlider>().value < V_other_value ) {
				// Below V_other_value the slider maps linearly from V_other_min to V_other_midle,
				// and above it up to V_other_max. With the defaults (0.5, -1, 1, midle 0), slider
				// 0.25 gives -0.5.
				Value = V_other_min + ((V_other_midle - V_other_min) * (this.transform.FindChild("VerticalSliderB_slider").GetComponent<UISlider>().value / V_other_value));
			} else {
				Value = V_other_midle + ((V_other_max - V_other_midle) * ((this.transform.FindChild("VerticalSliderB_slider").GetComponent<UISlider>().value - V_other_value) / (1 - V_other_value)));
			}
		}
		if (Str_par.Length > 0) {
			PlayerPrefs.SetFloat(Str_par, Value);
		}
	}

	public void SetValue (float NewValue) {
		Value = NewValue;
		if (isMute) {
			// 0.5714286 is 1/1.75, which inverts the curve used in Update.
			this.transform.FindChild("VerticalSliderB_slider").GetComponent<UISlider>().value = Mathf.Pow(Value, 0.5714286f);
			if ((!isHideButton)&&(this.transform.FindChild("VerticalSliderB_button").GetComponent<SliderButtonScript>().isMuteStat_sv)) {
				this.transform.FindChild("VerticalSliderB_button").gameObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			}
		} else {		
			if (Value < V_other_midle) {
				// This inverse places V_other_midle at slider 0.5.
				this.transform.FindChild("VerticalSliderB_slider").GetComponent<UISlider>().value = 0.5f * (Value - V_other_min) / (V_other_midle - V_other_min);
			} else {
				this.transform.FindChild("VerticalSliderB_slider").GetComponent<UISlider>().value = 0.5f + 0.5f * (Value - V_other_midle) / (V_other_max - V_other_midle);
			}
		}
		if (Str_par.Length > 0) {
			PlayerPrefs.SetFloat(Str_par, Value);
		}
	}
}
