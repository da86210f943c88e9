/*
 * A hazard that sways back and forth along local x until the player enters its trigger. It then
 * plays particles, pushes nearby rigidbodies away and hides itself.
 */
using UnityEngine;

public class scr_BOOM : MonoBehaviour {

	private Transform tr;
	private bool move = true;

	public float radius = 30f, speed = 2.5f;
	public float moveDist = 5f;
	public float stärke = 1f;

	public ParticleSystem ps;

	public GameObject obj_fire;

	private Vector3 v30, v31;
	private bool bl_hin;
	// Use this for initialization
	void Start () {
		tr = transform;
		v30 = tr.localPosition;
		v31 = v30;
		// The turn points sit moveDist/2 on either side of the start x; the first direction and a
		// speed from 2 to 3 are random.
		v31.x -= moveDist/2;
		v30.x += moveDist/2;
		bl_hin = Random.Range (0,2) == 1;
		speed = Random.Range (2f, 3f);
	}

	
	// Update is called once per frame
	void Update () {
		if(move){
			if (bl_hin) {
				tr.localPosition = Vector3.Lerp (tr.localPosition, v30, speed * Time.deltaTime);
				// The Lerp only approaches its target, so the direction flips once x comes within
				// 0.25 of the turn point.
				if (tr.localPosition.x >= v30.x - 0.25f) {
					bl_hin = false;
				}
			} else {
				tr.localPosition = Vector3.Lerp (tr.localPosition, v31, speed * Time.deltaTime);
				if (tr.localPosition.x <= v31.x + 0.25f) {
					bl_hin = true;
				}
			}
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			Explode ();
		}
	}

	void Explode(){
		ps.Play ();
		Vector3 v3 = tr.position;
        Collider[] cols = Physics.OverlapSphere(v3, radius);
		obj_fire.SetActive (false);
        for(int i = 0; i < cols.Length; i++) {
			// Only colliders off layer 0 that carry a Rigidbody are pushed, with force
			// stärke/1000, which is 0.001 at the default of 1.
			if (cols [i].gameObject.layer != 0) {
                Rigidbody rb = cols[i].GetComponent<Rigidbody>();
                if (rb != null) {
					rb.AddExplosionForce (stärke / 1000, v3, radius);
				}
            }
        }

		// Stops the sway, disables the box collider so the hazard cannot trigger again, and hides
		// every renderer.
		move = false;
		GetComponent <BoxCollider> ().enabled = false;
		foreach (MeshRenderer mr in GetComponentsInChildren<MeshRenderer>()) {
			mr.enabled = false;
		}
		GetComponent <MeshRenderer> ().enabled = false;
	}
}
