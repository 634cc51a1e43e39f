/*
 * Drives one on-screen key's image and sound. Each physics step it polls its child colliders,
 * switches its UITexture between the on and off images when the pressed state changes, and asks
 * the A12KeysScr two levels up to play its clip on each press.
 */
using UnityEngine;

public class A12KeysKeyScr : MonoBehaviour {
	
	private Texture 		Tex_on;
	private Texture 		Tex_off;
	
	private bool			isActive=false;
	private bool 			isActive_old=false;
	
	private bool			isNewTextures=false;
	
	private AudioClip 		clip;
	
	public				A12KeysKeyScr	(){
	}

	public void SetTexOn (Texture Tex) {
		Tex_on=Tex;
	}
	
	public void SetClip (AudioClip new_clip) {
		clip=new_clip;
	}	
	
	public void SetTextures (Texture Tex_new_On,Texture Tex_new_Off) {
		Tex_on=Tex_new_On;
		Tex_off=Tex_new_Off;
		isNewTextures=true;
	}
	
	// Use this for initialization
	void Start () {
			// By default the off image is the texture the key shows at start.
			Tex_off=GetComponent<UITexture>().mainTexture;
	}
	
	void FixedUpdate () {

		// Textures set through SetTextures are applied on the next step, showing whichever one
		// matches the current state.
		if (isNewTextures) {
			isNewTextures=false;
		
			if (isActive) {
				GetComponent<UITexture>().mainTexture=Tex_on;
			} else {
				GetComponent<UITexture>().mainTexture=Tex_off;	
			}
		}
		
		// The key is active if any child collider reports pressed, so every child needs an
		// A12KeysColliderScr.
		isActive=false;
		
		for (int i=0;i<transform.childCount;i++) {
			
			if (transform.GetChild(i).GetComponent<A12KeysColliderScr>().isPressed) {
				isActive=true;
			}
		}
		
		// Acting only on a change plays the clip once per press instead of on every step the key
		// is held.
		if (isActive!=isActive_old) {
			isActive_old=isActive;
			
			if (isActive) {
				GetComponent<UITexture>().mainTexture=Tex_on;
				transform.parent.parent.GetComponent<A12KeysScr>().Play_sound(clip);
			} else {
				GetComponent<UITexture>().mainTexture=Tex_off;
			}
			
			
		}


	
	}
}
