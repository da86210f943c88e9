/*
 * Pulses the scale between 1 and 1.05 without end, starting with a move toward 1.
 */
using UnityEngine;

public class anim_taptostart : MonoBehaviour {
	private Transform tr;
	private bool up = false;
	// Use this for initialization
	void Start () {
		tr = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(up){
			// Each leg covers about 0.087 in vector length at 0.5 per second, roughly 0.17 s.
			tr.localScale = Vector3.MoveTowards (tr.localScale, Vector3.one * 1.05f, Time.deltaTime * 0.5f);
			if(tr.localScale == Vector3.one* 1.05f){
				up = false;
			}
		}else{
			tr.localScale = Vector3.MoveTowards (tr.localScale, Vector3.one, Time.deltaTime * 0.5f);
			if(tr.localScale == Vector3.one){
				up = true;
			}
		}

	}
}
