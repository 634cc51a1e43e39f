/*
 * Builds a twelve-key on-screen piano octave at run time and routes each key's sound through a
 * pool of players. Start clones a template key seven times as white keys and five times as black
 * keys, anchoring each by fractions of the parent anchor. It gives every key a texture, a clip and
 * optionally a computer key, and fills Obj_keys with whites at 0-6 and blacks at 7-11. Start also
 * destroys the template and fills a pool of twelve sounders. The Update_* methods rebind keys,
 * clips or textures through that same index layout, so they need Start to have run first.
 */
using UnityEngine;

public class A12KeysScr : MonoBehaviour {
	
	/// <summary>
	/// Each white key takes one of three shapes by its position, each with an off and an on
	/// texture. Start puts the off texture on the key's UITexture and passes the on texture to
	/// SetTexOn.
	/// </summary>
	public Texture			Tex_white_left_off;
	public Texture			Tex_white_left_on;
	
	public Texture			Tex_white_middle_off;
	public Texture			Tex_white_middle_on;
	
	public Texture			Tex_white_right_off;
	public Texture			Tex_white_right_on;
	
	public Texture			Tex_black_off;
	public Texture			Tex_black_on;
	
	/// <summary>
	/// V_black_size_x is a black key's width as a fraction of one white key's width. V_black_size_y
	/// is its height as a fraction of the whole keyboard height. Both also shrink the touch
	/// colliders of the white keys.
	/// </summary>
	public float			V_black_size_x=0.5f;
	public float			V_black_size_y=0.5f;
	
	/// <summary>
	/// Keys_sounds is read in chromatic order: Start gives the white keys clips 0,2,4,5,7,9,11 and
	/// the black keys clips 1,3,6,8,10.
	/// </summary>
	public AudioClip[]		Keys_sounds=new AudioClip[12];

	public float 			V_volume=1.0f;
	public float 			V_pitch=1.0f;
	public float 			V_pan=0.0f;

	/// <summary>
	/// Start overwrites this value. It ends true only when isKeyboard_test is true, whatever is set
	/// in the Inspector.
	/// </summary>
	public bool				isKeyboard=true;

	public bool				isKeyboard_test=false;					// в 3Dмаксе выставляется в тру

	/// <summary>
	/// Entries 0-6 bind the white keys from left to right, and entries 7-11 bind the five black
	/// keys from left to right.
	/// </summary>
	public KeyCode[]		Keyboard=new KeyCode[]	{KeyCode.A,
													 KeyCode.S,
													 KeyCode.D,
													 KeyCode.F,
													 KeyCode.G,
													 KeyCode.H,
													 KeyCode.J,
													 KeyCode.W,
													 KeyCode.E,
													 KeyCode.T,
													 KeyCode.Y,
													 KeyCode.U};

	
	/// <summary>
	/// Obj_keys is filled only in Start, so any Update_* call made before Start dereferences null
	/// entries.
	/// </summary>
	private GameObject[]	Obj_keys=new GameObject[12];
	
	/// <summary>
	/// Twelve players in a ring, so overlapping notes can sound at the same time.
	/// </summary>
	private GameObject[]	Obj_sounder=new GameObject[12];	
	/// <summary>
	/// V_snd_num is the index of the pool player that the next Play_sound uses.
	/// </summary>
	private int				V_snd_num=0;
	
	
	/// <summary>
	/// Needs at least 12 key codes, in the same white-then-black order as Keyboard. The help labels
	/// are rewritten from the whole array on every pass, so they are correct once the last pass
	/// ends.
	/// </summary>
	public void Update_keyboards (KeyCode[] KeyCodes) {
		for (int i=0; i<12; i++) {
			Keyboard[i]=KeyCodes[i];
			Obj_keys[i].GetComponent<A12KeysKeyboard>().V_key=Keyboard[i];
			
	  		Transform Help=transform.FindChild("12Keys_anchor_Help").FindChild("12Keys_anchor_HelpPanel");
	    	(Help.FindChild("Label_1")).gameObject.GetComponent<UILabel>().text=Keyboard[0].ToString();
			(Help.FindChild("Label_3")).gameObject.GetComponent<UILabel>().text=Keyboard[1].ToString();
			(Help.FindChild("Label_5")).gameObject.GetComponent<UILabel>().text=Keyboard[2].ToString();
	    	(Help.FindChild("Label_6")).gameObject.GetComponent<UILabel>().text=Keyboard[3].ToString();
	    	(Help.FindChild("Label_8")).gameObject.GetComponent<UILabel>().text=Keyboard[4].ToString();
	    	(Help.FindChild("Label_10")).gameObject.GetComponent<UILabel>().text=Keyboard[5].ToString();
	    	(Help.FindChild("Label_12")).gameObject.GetComponent<UILabel>().text=Keyboard[6].ToString();
	    	(Help.FindChild("Label_2")).gameObject.GetComponent<UILabel>().text=Keyboard[7].ToString();
	    	(Help.FindChild("Label_4")).gameObject.GetComponent<UILabel>().text=Keyboard[8].ToString();
	    	(Help.FindChild("Label_7")).gameObject.GetComponent<UILabel>().text=Keyboard[9].ToString();
	    	(Help.FindChild("Label_9")).gameObject.GetComponent<UILabel>().text=Keyboard[10].ToString();
	    	(Help.FindChild("Label_11")).gameObject.GetComponent<UILabel>().text=Keyboard[11].ToString();			
		}
	}
	
	/// <summary>
	/// Expects at least 12 clips, indexed differently from Keys_sounds in Start. White keys 0-6 get
	/// elements 3,5,7,8,10,0,2 and black keys 7-11 get 4,6,9,11,1. For example, key 5 plays element
	/// 0.
	/// </summary>
	public void Update_key_sounds (AudioClip[] V_new_audio) {
		Obj_keys[0].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[3]);
		Obj_keys[1].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[5]);
		Obj_keys[2].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[7]);
		Obj_keys[3].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[8]);
		Obj_keys[4].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[10]);
		Obj_keys[5].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[0]);
		Obj_keys[6].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[2]);
		Obj_keys[7].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[4]);
		Obj_keys[8].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[6]);
		Obj_keys[9].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[9]);
		Obj_keys[10].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[11]);
		Obj_keys[11].GetComponent<A12KeysKeyScr>().SetClip(V_new_audio[1]);
	}
	
	/// <summary>
	/// Expects 8 textures in four pairs: 0-1 for left-shaped keys 0 and 3, 2-3 for middle keys 1, 4
	/// and 5, 4-5 for right keys 2 and 6, and 6-7 for all black keys. This is the same shape
	/// grouping Start uses.
	/// </summary>
	public void Update_key_textures (Texture[] V_new_tex) {

		Obj_keys[0].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[0],V_new_tex[1]);
		Obj_keys[1].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[2],V_new_tex[3]);
		Obj_keys[2].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[4],V_new_tex[5]);
		
		Obj_keys[3].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[0],V_new_tex[1]);
		Obj_keys[4].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[2],V_new_tex[3]);
		
		Obj_keys[5].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[2],V_new_tex[3]);
		Obj_keys[6].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[4],V_new_tex[5]);

		Obj_keys[7].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[6],V_new_tex[7]);
		Obj_keys[8].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[6],V_new_tex[7]);
		Obj_keys[9].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[6],V_new_tex[7]);
		
		Obj_keys[10].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[6],V_new_tex[7]);
		Obj_keys[11].GetComponent<A12KeysKeyScr>().SetTextures(V_new_tex[6],V_new_tex[7]);
		
		
	}
	
	/// <summary>
	/// Rotates through the pool. The thirteenth call reuses player 0, and if that player is still
	/// sounding it fades over five frames before switching clips.
	/// </summary>
	public void Play_sound (AudioClip sound) {
		Obj_sounder[V_snd_num].GetComponent<A12KeysSounderScr>().ScrPlay(sound);
		V_snd_num++;
		if (V_snd_num>=Obj_sounder.Length) {
			V_snd_num=0;
		}
	}
	
	// Use this for initialization
	void Start () {
		
		// Net effect: isKeyboard = isKeyboard_test.
		if (isKeyboard) {
			isKeyboard=false;
		}
		
		if (isKeyboard_test) {
			isKeyboard=true;
		}
		
		GameObject Obj_anchor= transform.FindChild("12Keys_anchor").gameObject;
		GameObject Obj_key_template=Obj_anchor.transform.FindChild("12Keys_key").gameObject;
		
		// Seven white keys share the width equally.
		float V_white_key_X_size=1.0f/7;
		
		for (int i=0; i<7; i++) {
			
			GameObject key= Instantiate(Obj_key_template, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			
			Obj_keys[i]=key;
			key.transform.parent=Obj_anchor.transform;
			key.transform.localScale=new Vector3(1, 1, 1);
			
			key.GetComponent<UITexture>().SetAnchor(Obj_anchor.transform);
			
			// Key i spans i/7 to (i+1)/7, so for i=2 it runs from 0.2857 to 0.4286, at full
			// height.
			key.GetComponent<UITexture>().leftAnchor.relative=i*V_white_key_X_size;
			key.GetComponent<UITexture>().rightAnchor.relative=(i+1)*V_white_key_X_size;
			key.GetComponent<UITexture>().bottomAnchor.relative=0.0f;
			key.GetComponent<UITexture>().topAnchor.relative=1.0f;
			
			if (isKeyboard) {
				key.GetComponent<A12KeysKeyboard>().V_key=Keyboard[i];
			}
			
			// Each collider is narrowed on any side that touches a black key by half a black key's
			// width. The second collider keeps only the part below the black keys, so taps over a
			// black key do not reach the white key under it.
			if (i==0 || i==3) {										// белые левые клавиши
				key.GetComponent<UITexture>().mainTexture=Tex_white_left_off;
				key.GetComponent<A12KeysKeyScr>().SetTexOn(Tex_white_left_on);					// добавление текстуры
				key.transform.FindChild("12Keys_key_collider1").GetComponent<UISprite>().rightAnchor.relative=1.0f-V_black_size_x/2; 	// установка области чувствительности
				key.transform.FindChild("12Keys_key_collider2").GetComponent<UISprite>().topAnchor.relative=1.0f-V_black_size_y;
			} else if (i==1 || i==4 || i==5){						// белые средние клавиши
				key.GetComponent<UITexture>().mainTexture=Tex_white_middle_off;						
				key.GetComponent<A12KeysKeyScr>().SetTexOn(Tex_white_middle_on);	
				key.transform.FindChild("12Keys_key_collider1").GetComponent<UISprite>().leftAnchor.relative=V_black_size_x/2; 
				key.transform.FindChild("12Keys_key_collider1").GetComponent<UISprite>().rightAnchor.relative=1.0f-V_black_size_x/2; 
				key.transform.FindChild("12Keys_key_collider2").GetComponent<UISprite>().topAnchor.relative=1.0f-V_black_size_y;
			} else if (i==2 || i==6){ 								// белые правые клавиши
				key.GetComponent<UITexture>().mainTexture=Tex_white_right_off;						
				key.GetComponent<A12KeysKeyScr>().SetTexOn(Tex_white_right_on);	
				key.transform.FindChild("12Keys_key_collider1").GetComponent<UISprite>().leftAnchor.relative=V_black_size_x/2; 
				key.transform.FindChild("12Keys_key_collider2").GetComponent<UISprite>().topAnchor.relative=1.0f-V_black_size_y;
			}  
			
			// These indices are the white notes' positions in a chromatic octave.
			if (i==0) {
				key.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[0]);
			} else if (i==1) {
				key.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[2]);
			} else if (i==2) {
				key.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[4]);
			} else if (i==3) {
				key.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[5]);
			} else if (i==4) {
				key.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[7]);
			} else if (i==5) {
				key.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[9]);
			} else if (i==6) {
				key.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[11]);
			}
		}
		
		for (int i=0; i<7; i++) {				// создание черных клавиш!!
			
			// No black key follows the third or seventh white key, leaving five black keys.
			if (i!=2 && i!=6) {
			
				GameObject key= Instantiate(Obj_key_template, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				key.transform.parent=Obj_anchor.transform;
				key.transform.localScale=new Vector3(1, 1, 1);
				key.GetComponent<UITexture>().SetAnchor(Obj_anchor.transform);
				
				// A black key is centred on the boundary between white keys i and i+1. With
				// V_black_size_x 0.5 and i=0 it spans 1/7-0.5/14 to 1/7+0.5/14, that is 0.1071 to
				// 0.1786.
				key.GetComponent<UITexture>().leftAnchor.relative=(i+1)*V_white_key_X_size-V_white_key_X_size*V_black_size_x/2;
				key.GetComponent<UITexture>().rightAnchor.relative=(i+1)*V_white_key_X_size+V_white_key_X_size*V_black_size_x/2;
				key.GetComponent<UITexture>().bottomAnchor.relative=1.0f-V_black_size_y;
				key.GetComponent<UITexture>().topAnchor.relative=1.0f;
				
				if (isKeyboard) {												// назначение клавиш клавиатуры
					if (i==0) {
						key.GetComponent<A12KeysKeyboard>().V_key=Keyboard[7];
					} else if (i==1) {
						key.GetComponent<A12KeysKeyboard>().V_key=Keyboard[8];
					} else if (i==3) {
						key.GetComponent<A12KeysKeyboard>().V_key=Keyboard[9];
					} else if (i==4) {
						key.GetComponent<A12KeysKeyboard>().V_key=Keyboard[10];
					} else if (i==5) {
						key.GetComponent<A12KeysKeyboard>().V_key=Keyboard[11];
					}					
				}
				
				key.GetComponent<UITexture>().mainTexture=Tex_black_off;						// назначение текстур
				key.GetComponent<A12KeysKeyScr>().SetTexOn(Tex_black_on);
				
				if (i==0) {													// назначение звука
					key.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[1]);
				} else if (i==1) {
					key.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[3]);
				} else if (i==3) {
					key.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[6]);
				} else if (i==4) {
					key.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[8]);
				} else if (i==5) {
					key.GetComponent<A12KeysKeyScr>().SetClip(Keys_sounds[10]);
				}
				
				// Black keys go after the whites so that Keyboard and Obj_keys indices line up.
				if (i==0) {												// клавиша в массив черных клавиш
					Obj_keys[7]=key;
				} else if (i==1) {
					Obj_keys[8]=key;
				} else if (i==3) {
					Obj_keys[9]=key;
				} else if (i==4) {
					Obj_keys[10]=key;
				} else if (i==5) {
					Obj_keys[11]=key;
				}
			}
		}
		
		// Labels are numbered in chromatic order: Label_2 shows the first black key's binding,
		// between Label_1 and Label_3 for the first two white keys.
		if (isKeyboard) {												// вывод символов на клавиатуру
			Transform Help=transform.FindChild("12Keys_anchor_Help").FindChild("12Keys_anchor_HelpPanel");
	    	(Help.FindChild("Label_1")).gameObject.GetComponent<UILabel>().text=Keyboard[0].ToString();
			(Help.FindChild("Label_3")).gameObject.GetComponent<UILabel>().text=Keyboard[1].ToString();
			(Help.FindChild("Label_5")).gameObject.GetComponent<UILabel>().text=Keyboard[2].ToString();
	    	(Help.FindChild("Label_6")).gameObject.GetComponent<UILabel>().text=Keyboard[3].ToString();
	    	(Help.FindChild("Label_8")).gameObject.GetComponent<UILabel>().text=Keyboard[4].ToString();
	    	(Help.FindChild("Label_10")).gameObject.GetComponent<UILabel>().text=Keyboard[5].ToString();
	    	(Help.FindChild("Label_12")).gameObject.GetComponent<UILabel>().text=Keyboard[6].ToString();
	    	(Help.FindChild("Label_2")).gameObject.GetComponent<UILabel>().text=Keyboard[7].ToString();
	    	(Help.FindChild("Label_4")).gameObject.GetComponent<UILabel>().text=Keyboard[8].ToString();
	    	(Help.FindChild("Label_7")).gameObject.GetComponent<UILabel>().text=Keyboard[9].ToString();
	    	(Help.FindChild("Label_9")).gameObject.GetComponent<UILabel>().text=Keyboard[10].ToString();
	    	(Help.FindChild("Label_11")).gameObject.GetComponent<UILabel>().text=Keyboard[11].ToString();			
		} else {
			// Without key bindings the help strip is collapsed to zero offsets and its panel is
			// hidden.
			transform.FindChild("12Keys_anchor_Help").GetComponent<UIWidget>().topAnchor.absolute=0;
			transform.FindChild("12Keys_anchor_Help").GetComponent<UIWidget>().bottomAnchor.absolute=0;
			transform.FindChild("12Keys_anchor_Help").FindChild("12Keys_anchor_HelpPanel").gameObject.SetActive(false);
		}
		
		// The template is destroyed only after all clones exist, and it never enters Obj_keys.
		Destroy(Obj_key_template);
		
		Obj_anchor= transform.FindChild("12Keys_sounder_anchor").gameObject;
		// The element already in the scene becomes slot 0 and the template for the other eleven
		// slots.
		Obj_sounder[0]=Obj_anchor.transform.FindChild("12Keys_sounder_element").gameObject;
		
		// The pool's size comes from the array length of 12, so changing that length resizes the
		// ring Play_sound cycles through.
		for (int i=1; i<Obj_sounder.Length; i++) {
			GameObject key= Instantiate(Obj_sounder[0], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			Obj_sounder[i]=key;
			key.transform.parent=Obj_anchor.transform;
			key.transform.localScale=new Vector3(1, 1, 1);		
		}
	}	
	
	// Update is called once per frame
	void Update () {
	}
}
