/*
 * Sweeps the object back and forth along x around its start position. It hides any non-Player
 * collider that enters and plays a particle burst where that collider was.
 */
using UnityEngine;

public class scr_wall : MonoBehaviour {
    private Transform tr;
    private Vector3 v30, v31;
    public float radius = 30, speed = 2.5f, moveDist = 5, stärke = 1;
    private bool bl_hin;
    
    public ParticleSystem ps;
	
	void Start () {
        tr = transform;
        v30 = tr.position;
        v31 = v30;
        // Targets sit moveDist/2 on either side of the start: with moveDist 5 and start x 0, they
        // are at -2.5 and 2.5.
        v31.x -= moveDist / 2;
        v30.x += moveDist / 2;
	}
	
	void Update () {
        if (bl_hin) {
            tr.position = Vector3.Lerp (tr.position, v30, speed * Time.deltaTime);
            // Lerp eases in but never quite arrives, so the direction flips within 0.25 of the
            // target.
            if (tr.position.x >= v30.x - 0.25f) {
                bl_hin = false;
            }
        } else {
            tr.position = Vector3.Lerp (tr.position, v31, speed * Time.deltaTime);
            if (tr.position.x <= v31.x + 0.25f) {
                bl_hin = true;
            }
        }
	}
	
	void OnTriggerEnter (Collider other) {
	    if(other.tag != "Player") {
            other.gameObject.SetActive(false);
            ps.transform.position = other.transform.position;
            ps.Play ();
	    }
	}
}
