/*
 * Scores a press on a ball that is still fully opaque and lies within 200 units of centre
 * vertically. Setting alpha to 0.99 hands the ball to BallCaptureScr's fade-out. Presses farther
 * out give no score and play Snd[0].
 */
using UnityEngine;

public class MiniGameBallScr : MonoBehaviour {
	
	public GameObject Obj_main;
	public GameObject Obj_cat;
	public AudioClip[] Snd = new AudioClip[3];
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnPress(bool pressed){
		if (pressed){
			float y_pos = Mathf.Abs(transform.localPosition.y);
			if (y_pos < 200){
				if (GetComponent<UIWidget>().alpha == 1){
					GetComponent<UIWidget>().alpha = 0.99f;
					
					// The score drops by one for every 21 units: y = 50 gives 10 - 2 = 8, which
					// plays Snd[1], and a score of 9 or 10 plays Snd[2].
					int Scores = 10-(int)(y_pos/21);
					
					Obj_main.GetComponent<MiniGameScr>().V_scores_sv += Scores; //Обновить оценку
					Obj_cat.GetComponent<CatSpeakingScr>().V_nastr_sv += Scores /200.0f;
					
					if (Scores < 9){
						audio.PlayOneShot(Snd[1]);
					}else{
						audio.PlayOneShot(Snd[2]);
					}
				}
			}else{
				GetComponent<UIWidget>().alpha = 0.99f;
				audio.PlayOneShot(Snd[0]);
			}
		}
	}
}
