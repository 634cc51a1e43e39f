using UnityEngine;

public class CatSpeakingScr : MonoBehaviour {

	public Texture[]		Tex_mouth=new Texture[3];					// рот: 0 - грустный, 1 - открытый, 2 - довольный
	
	private float			V_nastr=0.5f;								// настроение кота от 0 до 1
	
	public float V_nastr_sv {
		get {return V_nastr;}
		set {V_nastr=Mathf.Clamp01(value);}
	}
	
	public void SetNastr () {										// рот по настроению
		transform.FindChild("Mouth").GetComponent<UITexture>().mainTexture=Tex_mouth[V_nastr<0.5f ? 0 : 2];
	}
	
	void FixedUpdate () {
		if (audio.isPlaying) {										// кот говорит: рот открыт, где голос громкий
			float[] w=new float[441];
			audio.clip.GetData(w,(int)(audio.time*audio.clip.frequency));
			float sum=0;
			for (int i=0;i<w.Length;i++) {
				sum+=w[i]*w[i];
			}
			if (Mathf.Sqrt(sum/w.Length)>0.05f) {
				transform.FindChild("Mouth").GetComponent<UITexture>().mainTexture=Tex_mouth[1];
			} else {
				SetNastr();
			}
		}
	}
}
