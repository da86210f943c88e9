using UnityEngine;

public class anim_winshine : MonoBehaviour {

	private Transform tr;
	public bool bl_left;
	// Use this for initialization
	void Start () {
		tr = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 12 degrees per second around z, reversed when bl_left is set.
		if (bl_left) {
			tr.localEulerAngles += Vector3.forward * (-1f * Time.deltaTime * 12f);
		} else {
			tr.localEulerAngles += Vector3.forward * (Time.deltaTime * 12f);
		}
	}
}
