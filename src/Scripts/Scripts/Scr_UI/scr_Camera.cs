/*
 * When the aspect, rounded down to one decimal, is at most 0.5, scales local position by 720/width
 * × height/1280; a 1080×2340 screen gives about 1.22.
 */
using UnityEngine;

public class scr_Camera : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Mathf.Floor(Camera.main.aspect * 10)/10 <= Mathf.Floor(5.625f)/10){
			float f = 720f / Screen.width * Screen.height / 1280f;
			transform.localPosition *= f;
		}
	}
}
