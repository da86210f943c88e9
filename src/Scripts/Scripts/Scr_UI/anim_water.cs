/*
 * Bobs the object between its starting pose and a target pose. The target is offset by (0.1, 0.25,
 * 0.1) in world position and widened by 0.05 on x and z. It reverses only when both position and
 * scale reach the target.
 */
using UnityEngine;

public class anim_water : MonoBehaviour {

	private Transform tr;
	private bool up = true;
	private Vector3 v3_posDef, v3_pos;
	private Vector3 v3_scaleDef, v3_scale;
	private Vector3 v3_eu = new Vector3(0, 0, -0.5f);
	void Start () {
		tr = transform;	
		v3_posDef = tr.position;
		v3_scaleDef = tr.localScale;
		v3_pos = v3_posDef + new Vector3(0.1f, 0.25f, 0.1f);
		v3_scale = v3_scaleDef + new Vector3(0.05f, 0f, 0.05f);
	}
	
	// Update is called once per frame
	void Update () {
		if(up){
			tr.position = Vector3.MoveTowards (tr.position, v3_pos, Time.deltaTime * 0.5f);
			tr.localScale = Vector3.MoveTowards (tr.localScale, v3_scale, Time.deltaTime * 0.025f);
			// Position needs about 0.57 s (a length of 0.287 at 0.5 per second) and scale about
			// 2.8 s (0.0707 at 0.025 per second), so each leg waits for the scale.
			if(tr.position == v3_pos && tr.localScale == v3_scale){
				up = false;
			}
		}else{
			tr.position = Vector3.MoveTowards (tr.position, v3_posDef, Time.deltaTime * 0.5f);
			tr.localScale = Vector3.MoveTowards (tr.localScale, v3_scaleDef, Time.deltaTime * 0.025f);
			if(tr.position == v3_posDef && tr.localScale == v3_scaleDef){
				up = true;
			}
		}
	}
}
