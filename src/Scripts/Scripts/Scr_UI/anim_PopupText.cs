/*
 * On enable, grows the object from zero to full size, holds it there, shrinks it to zero and
 * deactivates it, so enabling it again replays the cycle.
 */
using UnityEngine;

public class anim_PopupText : MonoBehaviour {

	private float delta;
	private bool bl_stay, bl_down, bl_up;
	public bool bl_bonus;

	// Update is called once per frame
	void Update () {
		if(bl_up){
			transform.localScale = Vector3.MoveTowards (transform.localScale, Vector3.one, Time.deltaTime * 2f);
			if(transform.localScale == Vector3.one){
				bl_stay = true;
				bl_up = false;
			}
		}
		if(bl_stay){
			delta += Time.deltaTime;
			// The hold lasts 1.25 s when bl_bonus is set and 0.75 s otherwise.
			float f = bl_bonus ? 1.25f : 0.75f;
			if (delta >= f) {
				bl_down = true;
				bl_stay = false;
				delta = 0;
			}
		}
		if (bl_down) {
			// Shrinking at 8 per second is four times faster than growing.
			transform.localScale = Vector3.MoveTowards (transform.localScale, Vector3.zero, Time.deltaTime * 8f);
			if(transform.localScale == Vector3.zero){
				bl_down = false;
				gameObject.SetActive (false);
			}
		}
	}

    void OnEnable()
    {
        bl_up = true;
		transform.localScale = Vector3.zero;
    }
}
