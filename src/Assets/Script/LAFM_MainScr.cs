/*
 * Records from the first microphone device into a looping clip and drives two optional widgets by
 * moving one anchor each: a progress bar and a level meter. Recording stops after V_time_max
 * seconds, or after a silence timeout when V_timeout is nonzero. Init calls InitMicro and starts
 * recording. Update then advances the bar, measures levels and checks both limits each frame.
 * FinishRec stops the microphone, and CutClip trims and fades the recording into a new clip that
 * is played on the target object. The methods share isRecording, _clip, deviceName and
 * average_volume.
 */
using UnityEngine;

/// <summary>
/// Each direction picks the widget edge that moves: Left_right moves the right anchor, Right_left
/// the left, Down_up the top and Up_down the bottom.
/// </summary>
public enum E_lafm_side{Left_right, Right_left, Down_up,Up_down};

public class LAFM_MainScr : MonoBehaviour {
	
	public bool isVolAnalyze = false;
	public GameObject Obj_VolAnalyze;
	public E_lafm_side Ev_side_VolAnalyze;
	/// <summary>
	/// Peak level in 0..1, raised by GetMicrophoneData and lowered by 0.01 per frame in Update.
	/// </summary>
	float V_vol_level = 0;
	
	public bool isProgressBar = false;
	public GameObject Obj_ProgressBar;
	public E_lafm_side Ev_side_ProgressBar;
	float V_time = 0;
	public float V_time_max = 15;
	
	int V_samp_pass;
	int V_samp_smooth_start;
	int V_samp_smooth_fin;
	
	public float V_vol_level_sv{
		get{ return V_vol_level;}
	}
	/// <summary>
	/// These properties convert seconds to sample counts at a fixed 44100 Hz, so setting 0.5 stores
	/// 22050; the setter truncates.
	/// </summary>
	public float V_samp_pass_sv{
		get{ return (float)V_samp_pass /44100;}
		set{V_samp_pass = (int)(value*44100);}
	}
	
	public float V_samp_smooth_start_sv{
		get{ return (float)V_samp_smooth_start /44100;}
		set{V_samp_smooth_start = (int)(value*44100);}
	}

	public float V_samp_smooth_fin_sv{
		get{ return (float)V_samp_smooth_fin /44100;}
		set{V_samp_smooth_fin = (int)(value*44100);}
	}


	/// <summary>
	/// Returns false and changes nothing when a recording is already running or no microphone is
	/// found. Non-null widget arguments replace the ones set in the inspector.
	/// </summary>
	public bool Init(GameObject Obj , float V_fix_time = -1, GameObject Obj_progress_bar = null, GameObject Obj_volAn = null ){
		
		if (V_fix_time == -1){
			V_fixed_time = V_fixed_time_set;
		}
		
		if (isRecording == false && InitMicro()){
			Obj_target = Obj;
			if ( Obj_progress_bar != null ){
				Obj_ProgressBar = Obj_progress_bar;
			}
			if (Obj_volAn != null ){
				Obj_VolAnalyze = Obj_volAn;
			}
			// The bar starts 20% filled, so the moving edge sits at 0.2 from its starting side.
			if (isProgressBar && Obj_ProgressBar != null){
				if (Ev_side_ProgressBar == E_lafm_side.Left_right){
					Obj_ProgressBar.GetComponent<UIWidget>().rightAnchor.relative = 0.2f;
				}
				if (Ev_side_ProgressBar == E_lafm_side.Right_left){
					Obj_ProgressBar.GetComponent<UIWidget>().leftAnchor.relative = 0.8f;
				}
				if (Ev_side_ProgressBar == E_lafm_side.Down_up){
					Obj_ProgressBar.GetComponent<UIWidget>().topAnchor.relative = 0.2f;
				}
				if (Ev_side_ProgressBar == E_lafm_side.Up_down){
					Obj_ProgressBar.GetComponent<UIWidget>().bottomAnchor.relative = 0.8f;
				}
					Obj_ProgressBar.GetComponent<UIWidget>().alpha = 1;
			}
			position = 0;
			// The clip loops and holds V_time_max seconds, truncated to whole seconds, at 44100
			// Hz, so the level windows read in Update may wrap around its end.
			_clip = Microphone.Start(deviceName, true, (int)V_time_max ,44100);
			isRecording = true;
			V_time = Time.time;
			return true;
		}else{
			return false;}
	}
	
	/// <summary>
	/// The microphone is stopped before CutClip reads the whole buffer. If CutClip finds no nonzero
	/// sample, clip keeps whatever it held before.
	/// </summary>
	public void FinishRec(){
		if (isRecording && Obj_target != null){
			StopListening();
			CutClip();
			Obj_target.audio.clip = clip;


			if (isProgressBar && Obj_ProgressBar != null){
				Obj_ProgressBar.GetComponent<UIWidget>().alpha = 0;
			}
			
			Debug.Log("Finished");
			Obj_target.audio.Play();
		}
	}
	
	void Update () {
		
		// This runs even when not recording and shows the decaying peak level. While recording
		// with isVolAnalyze set, average_volume overwrites it later in the same frame.
		if (isVolAnalyze && Obj_VolAnalyze != null ){
			if (Ev_side_VolAnalyze == E_lafm_side.Left_right){
				Obj_VolAnalyze.GetComponent<UIWidget>().rightAnchor.relative = V_vol_level;
			}
			if (Ev_side_VolAnalyze == E_lafm_side.Right_left){
				Obj_VolAnalyze.GetComponent<UIWidget>().leftAnchor.relative = 1 - V_vol_level;
			}
			if (Ev_side_VolAnalyze == E_lafm_side.Down_up){
				Obj_VolAnalyze.GetComponent<UIWidget>().topAnchor.relative = V_vol_level;;
			}
			if (Ev_side_VolAnalyze == E_lafm_side.Up_down){
				Obj_VolAnalyze.GetComponent<UIWidget>().bottomAnchor.relative = 1-V_vol_level;
			}
			
		}
		
		if (V_vol_level > 0 ){
			V_vol_level -= 0.01f;
		}
		
		if (isRecording){
			
			// The fill is 0.2 + 0.8 × elapsed / V_time_max, so at 7.5 s of 15 the edge sits at
			// 0.6.
			if (Time.time - V_time > V_time_max){
				FinishRec();
			}else{
				if (isProgressBar && Obj_ProgressBar != null){
					if (Ev_side_ProgressBar == E_lafm_side.Left_right){
						Obj_ProgressBar.GetComponent<UIWidget>().rightAnchor.relative = 0.2f + 0.8f *((Time.time - V_time)/ V_time_max);
					}
					if (Ev_side_ProgressBar == E_lafm_side.Right_left){
						Obj_ProgressBar.GetComponent<UIWidget>().leftAnchor.relative = 1 - ( 0.2f + 0.8f *((Time.time - V_time)/ V_time_max));
					}
					if (Ev_side_ProgressBar == E_lafm_side.Down_up){
						Obj_ProgressBar.GetComponent<UIWidget>().topAnchor.relative = 0.2f + 0.8f *((Time.time - V_time)/ V_time_max);
					}
					if (Ev_side_ProgressBar == E_lafm_side.Up_down){
						Obj_ProgressBar.GetComponent<UIWidget>().bottomAnchor.relative = 1 - (0.2f + 0.8f *((Time.time - V_time)/ V_time_max));
					}
				}
			}

 
			if (isVolAnalyze){
				 	position = Microphone.GetPosition(deviceName);
	 		        // The window of sample_size samples ends at the write position. A negative
	 		        // start wraps to the clip end: position 100 with 712 samples in a
	 		        // 661500-sample clip starts at 660888.
	 		        int window_start = position - sample_size;
		 		    if (window_start < 0){window_start = window_start + _clip.samples;}
		    	    float[] w1 = new float[sample_size];
		   	     	_clip.GetData(w1, window_start);
	  			    float sum = 0;	
		    	    for (int i = 0; i< sample_size;i++){
		    	        sum += w1[i]*w1[i];
		    	    }
		    	    // The RMS value maps through 20·log10(rms + 1), so an rms of 0.1 gives about
		    	    // 0.83; results above 1 are clamped.
		    	    float vol = Mathf.Log10(Mathf.Sqrt(sum /sample_size) +1) * 20;
					if (vol > 1){
						vol = 1;}
					// The meter jumps up at once but falls by 0.01 per frame, never below 0.
					if (average_volume < vol){
						average_volume = vol;
					}else{
						average_volume-= 0.01f;
						if (average_volume < 0){ average_volume = 0;}
					}
					if (Obj_VolAnalyze != null ){
						if (Ev_side_VolAnalyze == E_lafm_side.Left_right){
							Obj_VolAnalyze.GetComponent<UIWidget>().rightAnchor.relative = average_volume;
						}
						if (Ev_side_VolAnalyze == E_lafm_side.Right_left){
							Obj_VolAnalyze.GetComponent<UIWidget>().leftAnchor.relative = 1 - average_volume;
						}
						if (Ev_side_VolAnalyze == E_lafm_side.Down_up){
							Obj_VolAnalyze.GetComponent<UIWidget>().topAnchor.relative = average_volume;
						}
						if (Ev_side_VolAnalyze == E_lafm_side.Up_down){
							Obj_VolAnalyze.GetComponent<UIWidget>().bottomAnchor.relative = 1 -average_volume;
						}
					}
	       	
			}
		
			if (V_max_mic_volume < average_volume){
				V_max_mic_volume = average_volume;
			}
			
			// Recording ends once average_volume has stayed below V_timeout_vol for more than
			// V_timeout seconds. Any louder frame restarts the count. average_volume only changes
			// while isVolAnalyze is set.
			if (V_timeout != 0){
				if (average_volume < V_timeout_vol){
					if (Time.time - V_timeout_step > V_timeout  ){
						FinishRec();
					}
				}else{
					V_timeout_step = Time.time;
				}
			}
		}
		
		// Checked again because FinishRec earlier in this frame may have cleared isRecording.
		if (isRecording){
			GetMicrophoneData();
		}
		
	}
	
	public float average_volume = 0;
	public float V_fixed_time_set;
	float V_fixed_time;
	
	public float V_timeout;
	float V_timeout_step;
	public float V_max_mic_volume;
	public float V_timeout_vol = 0.1f;
	
	public int sample_size = 712;
	
	public void StopListening(){
		if (isRecording){
			Microphone.End(deviceName);
			isRecording = false;
		}
	}
	
	public bool isRecording_sv{ get{ return isRecording;}}
	
	bool isRecording;
	AudioClip clip;
	
	/// <summary>
	/// The start is the first nonzero value. The end is the first zero after index 100 with no
	/// nonzero value after it, or the buffer end if there is none. The copy is silenced for 2500
	/// values, ramps up over the next 15000 and fades out over the last 5000. At i = 10000 the gain
	/// is 1 − 7500/15000 = 0.5.
	/// </summary>
	void CutClip(){
		
		int start_pos = -1;
		int end_pos = -1;
		
		// The buffer holds samples × channels values, so every offset below counts interleaved
		// values.
		float[] w_old = new float[_clip.samples * _clip.channels];
		_clip.GetData(w_old, 0);
		
		for (int i = 0; i < w_old.Length ; i++){
			if ( w_old[i] != 0){
				if (start_pos == -1){
					start_pos = i;
				}
			}else{
				if (start_pos != -1 && i > 100){
					float next_nonzero = 0;
					for(int j = 0;i + j < w_old.Length;j ++){
						if (w_old[i+j] != 0){
							next_nonzero = w_old[i+j];
							break;
						}
					}
					if (next_nonzero == 0){
						end_pos = i;
						break;
					}
				}
			}
		}
		if (start_pos != -1){
			if (end_pos == -1){
				end_pos = w_old.Length;
			}
			
			float[] w = new float[end_pos - start_pos];
			
			for (int i = 0; i < w.Length;i++){
				w[i]= w_old[start_pos + i];
				
				if (i < 2500){
					w[i] = 0;
				}else{
					if (i < 15000+2500){
						w[i] = w[i] * (1-(15000 - ( i - 2500f)) /  15000f);
					}
				}
				
				
				if (i > w.Length - 5000){
					w[i]  = w[i] * ((w.Length-i) / 5000f);
				}
			
			}
			
			clip = AudioClip.Create("NewClip", w.Length, _clip.channels, _clip.frequency, false, false ) ;
			clip.SetData(w,0);
		}
	}
	
	private int position = 0;
	AudioClip _clip;
	GameObject Obj_target;
	/// <summary>
	/// Picks device 0, resets the silence reference time and the maximum level, and returns whether
	/// any microphone exists.
	/// </summary>
	public bool InitMicro(){
		
		micIn = false;
		isRecording = false;
		
		if (Microphone.devices.Length > 0){
			micIn = true;
			deviceName = Microphone.devices[0];
			Debug.Log(deviceName);
		}else{
			micIn = false;
			Debug.Log("Microphone not Connected");	
		}
		
		if (V_timeout  != 0){ 
			V_timeout_step = Time.time;
		}
		
		V_max_mic_volume = 0;
		
		return micIn;
		
	}
	
	bool micIn = false;
	string deviceName;
	
	int start_pos;
	int end_pos;
	
	/// <summary>
	/// Takes the peak of squared samples over the 128 values before the write position, times 10
	/// and clamped to 1. A sample of 0.2 gives 0.04, then 0.4. It only raises V_vol_level; Update
	/// handles the decay.
	/// </summary>
	void GetMicrophoneData(){
		int sampleWindow = 128;
		float[] waveData = new float[sampleWindow];
		int micPosition = Microphone.GetPosition(deviceName) - (sampleWindow + 1);
		// Near the clip start the window is clamped to 0 rather than wrapped.
		if (micPosition < 0) micPosition = 0;
		_clip.GetData(waveData, micPosition);
		// Getting a peak on the last 128 samples
		float levelMax = 0;
		for (int i = 0; i < sampleWindow; ++i) {
			float wavePeak = waveData[i] * waveData[i];
			if (levelMax < wavePeak) {
				levelMax = wavePeak;
			}
		}levelMax *= 10; 
		if (levelMax > 1){
			levelMax = 1;
		}
		
		if (V_vol_level < levelMax){
			V_vol_level = levelMax;
		}
	}
	
}
