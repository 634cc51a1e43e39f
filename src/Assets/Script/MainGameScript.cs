/*
 * Moves the UI between numbered screens with a fade driven by V_state_state, which runs from 1
 * (shown) to 0 (hidden). SetState only records the target. Each Update then lowers the progress by
 * 0.05 while SetPose draws the old screen. When it reaches 0, V_state becomes -1. The progress
 * then climbs back to 1 while SetPose draws the new screen, and finally the new state is
 * committed. isActive reports whether a transition is pending. Screen 3 also starts the mini game.
 */
using UnityEngine;

public class MainGameScript : MonoBehaviour {
	
	public bool isResetSaves = false;
	int V_state;
	int V_state_new;
	float V_state_state= 1;
	public int V_state_sv{
		get { return V_state;}
	}

	public GameObject MiniGameObj;
	int MiniGame = -1;

	void Awake () {
		// The flag is cleared on every start, so only setting it at run time wipes PlayerPrefs,
		// and it does so on every frame while it stays true.
		isResetSaves = false;
	}

	// Update is called once per frame
	void Update () {

		if(isResetSaves){
			PlayerPrefs.DeleteAll();
		}

		// V_state and V_state_new both start at 0 with progress 1, so screen 0 begins fully shown
		// with no transition.
		if ( V_state != V_state_new ){
			if ( V_state == -1 ){
				// Fade-in phase. V_state_new is read on each frame, so a SetState call made now
				// redirects the fade-in from its current progress.
				if ( V_state_state <1){
					V_state_state += 0.05f;
				}else{
					// Repeated 0.05 steps in float may not land exactly on 1, so the value is
					// clamped here. The final SetPose below then draws the full pose.
					V_state_state = 1;
					V_state = V_state_new;
				}
				SetPose(V_state_new);
			}else{
				if ( V_state_state >0){
					V_state_state -= 0.05f;
					SetPose(V_state);
				}else{
					// This clamps to 0 and draws the fully hidden old pose. The value -1 then
					// switches the next frames to the fade-in branch.
					V_state_state = 0;
					SetPose(V_state);
					V_state = -1;
				}
			}
		}

	}

	/// <summary>
	/// Each listed panel gets both paired anchors set to the same interpolated offset, so the panel
	/// slides instead of resizing. Its first child's alpha follows the progress. For example, the
	/// lower panel goes from -100 at progress 0 to 0 at progress 1, and with progress 0.5 it sits
	/// at -50.
	/// </summary>
	void SetPose(int Stat){
		if (Stat == 0){
			GameObject.Find("DownerPanel").GetComponent<UIPanel>().topAnchor.absolute = GameObject.Find("DownerPanel").GetComponent<UIPanel>().bottomAnchor.absolute =(int)(-100+100*V_state_state);
			GameObject.Find("UpperPanel").GetComponent<UIPanel>().topAnchor.absolute = GameObject.Find("UpperPanel").GetComponent<UIPanel>().bottomAnchor.absolute =(int)(180-180*V_state_state);
			GameObject.Find("Leftpanel").GetComponent<UIPanel>().leftAnchor.absolute = GameObject.Find("Leftpanel").GetComponent<UIPanel>().rightAnchor.absolute =(int)(-150+150*V_state_state);
			GameObject.Find("DownerPanel").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("UpperPanel").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("Leftpanel").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
		}
		if (Stat == 1){
			GameObject.Find("DownerPanel2_4").GetComponent<UIPanel>().topAnchor.absolute = GameObject.Find("DownerPanel2_4").GetComponent<UIPanel>().bottomAnchor.absolute =(int)(-100+100*V_state_state);
			GameObject.Find("Leftpanel2_5").GetComponent<UIPanel>().leftAnchor.absolute = GameObject.Find("Leftpanel2_5").GetComponent<UIPanel>().rightAnchor.absolute =(int)(-150+150*V_state_state);
			GameObject.Find("DownerPanel2_4").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("Leftpanel2_5").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			// The background moves from -148 at progress 0 to -58 at 1, and the cat moves from y
			// -111 to -61.
			GameObject.Find("BG_texture2").GetComponent<UIWidget>().topAnchor.absolute = GameObject.Find("BG_texture2").GetComponent<UIWidget>().bottomAnchor.absolute =(int)(-148+90*V_state_state);
			GameObject.Find("Cat").transform.localPosition = new Vector3( GameObject.Find("Cat").transform.localPosition.x , -111+50*V_state_state, GameObject.Find("Cat").transform.localPosition.z);
			GameObject.Find("Rightpanel2_12").GetComponent<UIPanel>().leftAnchor.absolute = GameObject.Find("Rightpanel2_12").GetComponent<UIPanel>().rightAnchor.absolute =(int)(250-250*V_state_state);
			GameObject.Find("Rightpanel2_12").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
		}
		if (Stat == 2){
			GameObject.Find("DownerPanel3_6").GetComponent<UIPanel>().topAnchor.absolute = GameObject.Find("DownerPanel3_6").GetComponent<UIPanel>().bottomAnchor.absolute =(int)(-100+100*V_state_state);
			GameObject.Find("Leftpanel2_5").GetComponent<UIPanel>().leftAnchor.absolute = GameObject.Find("Leftpanel2_5").GetComponent<UIPanel>().rightAnchor.absolute =(int)(-150+150*V_state_state);
			GameObject.Find("DownerPanel3_6").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("Leftpanel2_5").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("BG_texture2").GetComponent<UIWidget>().topAnchor.absolute = GameObject.Find("BG_texture2").GetComponent<UIWidget>().bottomAnchor.absolute =(int)(-148+90*V_state_state);
			GameObject.Find("Cat").transform.localPosition = new Vector3( GameObject.Find("Cat").transform.localPosition.x , -111+50*V_state_state, GameObject.Find("Cat").transform.localPosition.z);
			GameObject.Find("A12Keys_BG").GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("Rightpanel2_12").GetComponent<UIPanel>().leftAnchor.absolute = GameObject.Find("Rightpanel2_12").GetComponent<UIPanel>().rightAnchor.absolute =(int)(250-250*V_state_state);
			GameObject.Find("Rightpanel2_12").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
		}
		if (Stat == 3){
			GameObject.Find("DownerPanel4_10").GetComponent<UIPanel>().topAnchor.absolute = GameObject.Find("DownerPanel4_10").GetComponent<UIPanel>().bottomAnchor.absolute =(int)(-100+100*V_state_state);
			GameObject.Find("UpperPanel4_8").GetComponent<UIPanel>().topAnchor.absolute = GameObject.Find("UpperPanel4_8").GetComponent<UIPanel>().bottomAnchor.absolute =(int)(180-180*V_state_state);
			GameObject.Find("Leftpanel4_7").GetComponent<UIPanel>().leftAnchor.absolute = GameObject.Find("Leftpanel4_7").GetComponent<UIPanel>().rightAnchor.absolute =(int)(-250+250*V_state_state);
			GameObject.Find("Rightpanel5_9").GetComponent<UIPanel>().leftAnchor.absolute = GameObject.Find("Rightpanel5_9").GetComponent<UIPanel>().rightAnchor.absolute =(int)(250-250*V_state_state);
			GameObject.Find("DownerPanel4_10").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("UpperPanel4_8").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("Leftpanel4_7").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("Rightpanel5_9").transform.GetChild(0).GetComponent<UIWidget>().alpha = V_state_state;
			GameObject.Find("BG_texture3").GetComponent<UIWidget>().alpha = V_state_state;


			// The MiniGame flag makes StartGame run only once per entry into screen 3, even though
			// SetPose runs every frame of the fade.
			if (MiniGame == -1){
				MiniGameObj.GetComponent<MiniGameScr>().StartGame();
				MiniGame = 1;
			}
		}else{
			// Any other screen clears the flag and stops the mini game's audio. When leaving
			// screen 3, the fade-out still draws pose 3, so the audio stops only once the fade-in
			// starts.
			MiniGame = -1;
			MiniGameObj.audio.Stop();
		}
	}

	public void SetState(int NewState){
		V_state_new = NewState;
	}

	public bool isActive(){
		if(V_state ==  V_state_new){
			return true;
		}else{
			return false;
		}
	}
}
