/*
 * Clones Obj_sounder fifteen times under its parent, then destroys the template. PlaySnd hands
 * each clip to the next clone in turn, so up to fifteen sounds can overlap.
 */
using UnityEngine;

public class QsilophoneMain : MonoBehaviour {
	
	public GameObject Obj_sounder;
	GameObject[] Obj_snd = new GameObject[15];
	int V_cur;

	public AudioClip[] Snd_q = new AudioClip[12];

	// Use this for initialization
	void Start () {
		for (int i = 0; i < Obj_snd.Length; i++) {
			GameObject Obj_snd_tmp = Instantiate (Obj_sounder, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			Obj_snd_tmp.transform.parent = Obj_sounder.transform.parent;
			Obj_snd_tmp.transform.localScale = new Vector3(1, 1, 1);
			Obj_snd_tmp.transform.localPosition = new Vector3(0, 0, 0);
			Obj_snd[i] = Obj_snd_tmp.gameObject;
		}
		Destroy(Obj_sounder);
	}
	
	// Update is called once per frame
	void Update () {	
	}

	public void PlaySnd (int num) {
		// Numbers outside Snd_q only log a message.
		if ((num >= 0)&&(num < Snd_q.Length)) {
			Obj_snd[V_cur].GetComponent<A12KeysSounderScr>().ScrPlay(Snd_q[num]);
			// The sixteenth call wraps back to clone 0 and reuses it.
			V_cur++;
			if (V_cur == Obj_snd.Length) {
				V_cur = 0;
			}
		} else {
			Debug.Log("Нет такого звука!");
		}
	}
}
