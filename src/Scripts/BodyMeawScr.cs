using UnityEngine;

public class BodyMeawScr : MonoBehaviour {

	public AudioClip[]		Snd_m1=new AudioClip[5];					// настроение мяукания 25% (злое)
	public AudioClip[]		Snd_m2=new AudioClip[5];					// настроение мяукания 50% (среднее)
	public AudioClip[]		Snd_m3=new AudioClip[5];					// настроение мяукания 75% (почти доброе)
	public AudioClip[]		Snd_m4=new AudioClip[5];					// настроение мяукания 100% (доброе)
	
	
	private float			V_volume;
	
	private GameObject		Obj_cat;
	
	// Use this for initialization
	void Start () {
		Obj_cat=GameObject.Find("Cat_head");
	}
	
	void FixedUpdate () {
		if (Obj_cat.audio.isPlaying) {
			if (V_volume>0) {
				V_volume-=0.01f;
			} else {
				V_volume=0;
			}
		} else {
			if (V_volume<1) {
				V_volume+=0.01f;
			} else {
				V_volume=1;
			}			
// выбор текстуры рта кота
			if (audio.isPlaying) {
				Obj_cat.transform.FindChild("Mouth").GetComponent<UITexture>().mainTexture=Obj_cat.GetComponent<CatSpeakingScr>().Tex_mouth[1];
			} else {
				Obj_cat.GetComponent<CatSpeakingScr>().SetNastr();	
			}
		}
	}
	
	void OnPress (bool pressed) {		// воспроизведение звуков мяукания
		if (pressed) {
			if (!audio.isPlaying && !GameObject.Find("UI Root").GetComponent<LAFM_MainScr>().isRecording_sv) {		// воспроизведение возмодно только если не играет и не записывает
				
				if (Random.value<0.2f) {
					AudioClip[] V_snd=new AudioClip[5];
					
					if (Obj_cat.GetComponent<CatSpeakingScr>().V_nastr_sv<0.25f) {
						V_snd=Snd_m1;
					} else if (Obj_cat.GetComponent<CatSpeakingScr>().V_nastr_sv<0.50f) {
						V_snd=Snd_m2;
					} else if (Obj_cat.GetComponent<CatSpeakingScr>().V_nastr_sv<0.75f) {
						V_snd=Snd_m3;
					} else {
						V_snd=Snd_m4;
					}
					
					int rnd=(int)(Snd_m1.Length*0.99f*Random.value);		// выбираем случайный клип из нужного набора
					if (rnd<V_snd.Length) {
						audio.clip=V_snd[rnd];
						audio.Play();
					}
				}	
			}
		}
	}
}
