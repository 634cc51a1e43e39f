/*
 * Runs a timed mini-game. StartGame plays the next music track in rotation, resets the score and
 * starts a 3-2-1 countdown. Update then runs a 35-second round that drops a ball into one or both
 * parents every 2 seconds and shows the seconds left. Music fades with this widget's alpha and
 * fades out after the round. Five seconds after the round ends, it presses the back object if the
 * main script's state is 3.
 */
using UnityEngine;

public class MiniGameScr : MonoBehaviour {

	public GameObject Obj_timer_label;
	public GameObject Obj_timer_label_start;
	public GameObject Obj_BIGtimer;
	public GameObject Obj_back;
	
	/// <summary>
	/// -1 means no countdown is running.
	/// </summary>
	int V_timer_int = -1;
	float V_timer = 1;
	float V_time;
	
	float V_game_timer = 35;
	bool isGame;
	
	float Vt_ball;
	float Vt_ball_new = 2;
	public GameObject Obj_ball;
	public GameObject Obj_b_par1, Obj_b_par2;
	
	public AudioClip[] Snd_m = new AudioClip[3];
	int V_mus_cur;
	float V_vol;
	
	public GameObject Obj_scores;
	int V_scores;// score for minigame
	
	public Texture[] Tex_ball = new Texture[5];
	
	/// <summary>
	/// The setter also refreshes the score label, so Obj_scores must be assigned.
	/// </summary>
	public int V_scores_sv{
		get{return V_scores;}
		set{ V_scores = value; 
			Obj_scores.GetComponent<UILabel>().text = V_scores.ToString();
		}
	}
	
	public void StartGame(){
		Obj_BIGtimer.GetComponent<UILabel>().text = string.Empty;
		audio.clip = Snd_m[V_mus_cur];
		V_mus_cur ++;
		if ( V_mus_cur == Snd_m.Length){V_mus_cur = 0;}
		
		audio.Play();
		// Counting from 4 in 1-second steps shows 3, 2, 1, then blank, and the round starts.
		V_timer_int = 4;
		V_timer = 1;
		V_time = Time.time;
		
		isGame = false;
		V_vol2 = 1;
		
		V_scores_sv = 0;
	}
	
	// Use this for initialization
	void Start () {
		Obj_timer_label.GetComponent<UIWidget>().alpha = 0;
		
	}
	
	void FixedUpdate(){
		
	}
	
	void CreateBall(GameObject Obj_par){
		GameObject newObj = Instantiate(Obj_ball,new Vector3 (0,0,0),Quaternion.identity) as GameObject;
		newObj.transform.parent = Obj_par.transform;
		
		newObj.transform.localScale = new Vector3(1,1,1);
		// Each ball starts 600 units above its parent's origin in local space.
		newObj.transform.localPosition = new Vector3(0,600,0);
		// Length × 0.99 × value stays below 4.95 for five textures, so the index is at most 4.
		newObj.GetComponent<UITexture>().mainTexture	= Tex_ball[(int)(Tex_ball.Length*0.99f*Random.value)]; 
	}
	
	float V_vol2 = 1;
	
	// Update is called once per frame
	void Update () {
		
		// V_vol moves 0.1 per frame toward 1 while this panel is visible and toward 0 while it is
		// faded.
		if ( GetComponent<UIWidget>().alpha > 0.25f){
			if (V_vol < 1){
				V_vol += 0.1f;
			}else{
				V_vol = 1;
			}
		}else{
			if ( V_vol > 0){
				V_vol -= 0.1f;
			}else{
				V_vol = 0;
			}
		}
		
		if ( V_timer_int > 0 && Time.time - V_time >= V_timer){
			// Adding the step instead of reading the clock keeps the ticks from drifting.
			V_time += V_timer;
			V_timer_int--;
			if (V_timer_int > 0){
				Obj_timer_label.GetComponent<UILabel>().text = V_timer_int.ToString();
			}else{
				Obj_timer_label.GetComponent<UILabel>().text = string.Empty;
				
				// From here V_time marks the round start.
				V_time = Time.time;
				
				Vt_ball = Time.time;
				
				isGame = true;
			}
			if ( V_timer_int < 4){
				Obj_timer_label.GetComponent<UIWidget>().alpha = 1;
			}
		}
		
		if (Obj_timer_label.GetComponent<UIWidget>().alpha > 0){
			Obj_timer_label.GetComponent<UIWidget>().alpha -= 0.01f;
			// The label grows up to 4× as its alpha falls by 0.01 per frame.
			Obj_timer_label.transform.localScale = new Vector3( 1 + 3*(1-Obj_timer_label.GetComponent<UIWidget>().alpha), 1+ 3*(1-Obj_timer_label.GetComponent<UIWidget>().alpha),1);
		}
		
		if( isGame   ){
			if ( Time.time - V_time >= V_game_timer ){
				
				if ( Time.time - V_time >= V_game_timer + 5 && GameObject.Find("UI Root").GetComponent<MainGameScript>().V_state_sv == 3){
					Obj_back.SendMessage("OnPress",true, SendMessageOptions.DontRequireReceiver);
				}
				
				if (V_vol2 > 0){
					V_vol2 -= 0.005f;
				}else{
					V_vol2 = 0;
				}
				
			}else{
				Obj_BIGtimer.GetComponent<UILabel>().text = ((int)(V_game_timer - (Time.time - V_time))).ToString();
				
				if ( Time.time - Vt_ball >= Vt_ball_new){
					// Stepping Vt_ball by the interval keeps spawns on a fixed 2-second grid.
					Vt_ball += Vt_ball_new;
					
					float x_val = Random.value;
					
					// Odds are 40% left, 40% right and 20% both.
					if ( x_val < 0.4f){
						// place in left
						CreateBall(Obj_b_par1);
					}else{
						if ( x_val < 0.8f){
							// place in right
							CreateBall(Obj_b_par2);
						}else{
							// place in all
							CreateBall(Obj_b_par1);
							CreateBall(Obj_b_par2);
						}
					}
				}
				
			}
		}
		
		// The music stops only once the panel fade has reached zero during a game.
		audio.volume = V_vol*V_vol2;
		if ( V_vol <= 0 && isGame){
			audio.Stop();
		}
		
	}
}
