/*
 * Sends presses to LAFM_MainScr: a press while it is recording calls FinishRec, and a press while
 * V_state is 0 calls Init with Obj_target. V_state drives the button's alpha. A value of 1 pulses
 * it while recording. A value of 2 fades it after recording stops. A value of 3 fades it back to
 * full, then returns to 0.
 */
using UnityEngine;

public class LAFM_ButtonSample : MonoBehaviour {

	public GameObject Obj_LAFM;
	public GameObject Obj_target;

	float V_Timer;
	public float V_timer_reload = 2;
	public bool isFixedTime;
	public bool isFixedByTarget;
	public float FixedTime;
	
	void Awake(){
		if (Obj_target  == null){
			Obj_target = this.gameObject;
		}
	}
	
	bool isPressed;
	void Start () {
	}
	
	bool isRec,isRecOld;
	
	public int V_state;
	float V_stepper;
	
	void Update () {
		
		if (isPressed && Time.time - V_Timer > V_timer_reload && !Obj_LAFM.GetComponent<LAFM_MainScr>().isRecording_sv){
			audio.Stop();
			isPressed = false;
			StartInit();
		}
		
		if (audio.isPlaying && audio.time >= audio.clip.length){
			audio.Stop();
		}
		
		isRec = Obj_LAFM.GetComponent<LAFM_MainScr>().isRecording_sv;
		// Each edge of the recording flag is handled once. On stop, a fade-out starts from stepper
		// 0. On start, state 3 fades the button in, and then the check below moves it to the
		// pulse.
		if (isRecOld != isRec){
			isRecOld = isRec;
			if (!isRec){
				V_state = 2;
				V_stepper = 0;
			}else{
				V_state = 3;
			}
			
		}
		if (isRec && V_state == 0){
			V_state = 1;
			V_stepper = 0;
		}
		
		
		
		if (V_state == 1){
			V_stepper += 0.2f;
			if (V_stepper > Mathf.PI*2){V_stepper -= Mathf.PI*2;}
			// With a step of 0.2, one period lasts about 31 frames (2π / 0.2), and the alpha
			// swings between 0.6 and 1.0.
			GetComponent<UIWidget>().alpha = 0.8f +0.2f *Mathf.Cos(V_stepper);
			
		}
		if (V_state == 2){
			V_stepper ++;
			if (GetComponent<UIWidget>().alpha >0){GetComponent<UIWidget>().alpha -= 0.05f;}
			// The fade-out lasts at least 31 frames and also waits until the target's audio has
			// stopped.
			if (!Obj_target.audio.isPlaying && V_stepper > 30){
				V_state = 3;
			}
		}
		if (V_state == 3){
			if (GetComponent<UIWidget>().alpha <1){GetComponent<UIWidget>().alpha += 0.05f;}else{V_state = 0;}
		}
	}
	
	void OnPress(bool pressed){
		
		if (pressed){
			
			if (Obj_LAFM.GetComponent<LAFM_MainScr>().isRecording_sv){
				Obj_LAFM.GetComponent<LAFM_MainScr>().FinishRec();
				return;
			}
			if (V_state == 0){
				StartInit();
				return;
			}
			
		}
		
		
	}
	
	void OnDragOut(){
		isPressed = false;
	}
	
	void StartInit(){
		Obj_LAFM.GetComponent<LAFM_MainScr>().Init(Obj_target);
	}
	
}
