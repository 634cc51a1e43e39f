/*
 * Drops each fully opaque child widget at 180 units per second, measured from the previous frame's
 * time, and hides it once it falls below y = -250. Any child whose alpha is under 1 instead fades
 * by 0.1 per frame while it grows, and is destroyed when its alpha reaches 0. If the grandparent
 * widget's alpha falls below 0.5, every child is set to 0.99 so that the whole set fades out.
 */
using UnityEngine;

public class BallCaptureScr : MonoBehaviour {
	
	public GameObject Obj_main;
	float V_time;
	
	void Start () {
		V_time = Time.time;
	}
	
	void Update () {
		
		// If childs
		if( transform.childCount > 0){
			for (int i = 0; i < transform.childCount;i++){
				
				GameObject Obj_in = transform.GetChild(i).gameObject;
				
				if (Obj_in.GetComponent<UIWidget>().alpha == 1){
					Obj_in.transform.localPosition = new Vector3( Obj_in.transform.localPosition.x, Obj_in.transform.localPosition.y - 180*(Time.time-V_time),Obj_in.transform.localPosition.z);
					if (Obj_in.transform.localPosition.y < - 250){
						Obj_in.GetComponent<UIWidget>().alpha = 0;}
					
				}else{
					if (Obj_in.GetComponent<UIWidget>().alpha > 0){
						Obj_in.GetComponent<UIWidget>().alpha-=0.1f;
						// The scale grows as the alpha falls: alpha 0.89 gives 1.2 - 0.178 =
						// 1.022, and alpha 0 gives 1.2.
						float scalr = 1.2f-0.2f*Obj_in.GetComponent<UIWidget>().alpha;
						Obj_in.transform.localScale = new Vector3(scalr,scalr,1);
					}else{
						Destroy(Obj_in);
					}
				}
			}
		}
		
		// This runs after the loop, so the next frame's fall uses only that frame's elapsed time.
		V_time = Time.time;
		if (transform.parent.parent.GetComponent<UIWidget>().alpha < 0.5f){
			foreach( Transform Obj in this.gameObject.transform){
				Obj.gameObject.GetComponent<UIWidget>().alpha = 0.99f;
			}
		}
		
	}
}
