using UnityEngine;

public class A12KeysSounderScr : MonoBehaviour {

	private int			V_back;
	private int			V_back_max=5;
	private AudioClip	new_clip;
	
	private float		V_vol=1.0f;
	private float		V_vol_1=1.0f;
	
	void Update () {
		
		// A pending clip fades the current one out, 0.2 per frame by default, then starts at full
		// volume; repeated calls keep only the last clip.
		if (audio.isPlaying && new_clip!=null) {							// если надо переключение и мы играем
			V_back--;
			
			if (V_back<0) {													// переключние на новый клип
				audio.clip=new_clip;
				V_vol=1.0f;
				audio.Play();
				new_clip=null;
				
			} else {
				V_vol=(float)V_back/V_back_max;
			}
			
		}
		
		ScrUp();
	}
	
	public void ScrPlay (AudioClip V_clip) {
		
		GameObject.Find("Cat_head").GetComponent<CatSpeakingScr>().V_nastr_sv+=0.008f;			// увеличение настроения
		
		if (audio.isPlaying) {											// если играем - ставим задержку и запоминаем новый клип
			V_back=V_back_max;
			new_clip=V_clip;
		} else {														// не играем - запускаем новый клип сразу
			audio.clip=V_clip;
			V_vol=1.0f;	
			ScrUp();
			audio.Play();
		}
	}
	
	private void ScrUp () {
		if (GameObject.Find("UI Root").GetComponent<LAFM_MainScr>().isRecording_sv) {
			// While recording, output ramps to zero in 0.2 steps per frame.
			if (V_vol_1>0) {								// устанока выводимой громкости
				V_vol_1-=0.2f;
			} else {
				V_vol_1=0;
			}
		} else {
			if (V_vol_1<1) {
				V_vol_1+=0.2f;
			} else {
				V_vol_1=1.0f;
			}
		}
		
		audio.volume=V_vol*V_vol_1;
	}
	
	
}
