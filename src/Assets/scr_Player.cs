/*
 * Drives the player body. Dragging horizontally steers it sideways within plus or minus rand, and
 * forward speed ramps up to playerSpeed whenever bl_move is set. Each physics step flattens it to
 * y 0, keeps a companion object 4.5 units ahead, and moves the camera along at a fixed offset
 * until done, when the camera tilts instead. A Stop trigger halts it and flags the current cup;
 * SizeUp then grows the body and camera offset before movement resumes. Many fields are static so
 * other scripts can read or flip them.
 */
using UnityEngine;

public class scr_Player : MonoBehaviour {
    public static Transform tr;
    private Rigidbody rb;
    private Transform tr_camera;
    public BoxCollider box_;
    public static BoxCollider box;
    
    private float sens = 8;
    
    private Vector3 v3_cameraDistance, v3_cameraDistanceTo;
    
    private Vector3 v3_cameraX, v3, v3_move, v3_now, v3_camEndLook = new Vector3(-7.5f,0,0), v3_push = new Vector3 (0,5,62);
    
    public static bool bl_move = false;

    private bool bl_start;
    
    private float startInput;

    public static float playerSpeed = 50;
    public static float rand;
    public static bool done;
    public static bool perfect;
    
    public static float fl_scale = 1.8f;
    public static float fl_camScale = 1;

    public Transform tr_targetStaubsauger;
    public static Transform tr_targetStaubsaugerS;
    private Vector3 v3_Staubsauger;
    
    public TrailRenderer trail;
    public static TrailRenderer trailS;
    
    public Color c_trail2;

    public scr_Game scr_game;

    void Awake () {
        // Published in Awake so other scripts can reach the companion object and this transform
        // through static fields.
        tr_targetStaubsaugerS = tr_targetStaubsauger;
        tr = transform;
    }

    void Start () {
        SetSkin(DataManager.Instance.SkinId);
        Restart();
        rb = GetComponent<Rigidbody>();
        tr_camera = Camera.main.transform;
        // Base camera offset taken from the scene layout; v3_cameraDistanceTo keeps it unscaled so
        // SizeUp can scale it by fl_camScale.
        v3_cameraDistance = tr.position - tr_camera.position;
        v3_cameraDistanceTo = v3_cameraDistance;

        Gradient gradient = new Gradient();
        
        // One trail colour, fading from 0.15 alpha at the head to fully transparent at the tail.
        gradient.SetKeys(
        new GradientColorKey[] { new GradientColorKey(c_trail2, 0.0f), new GradientColorKey(c_trail2, 1.0f) },
        new GradientAlphaKey[] { new GradientAlphaKey(0.15f, 0.0f), new GradientAlphaKey(0.0f, 1.0f) }
        );
        trail.colorGradient = gradient;
        trailS = trail;
    }

    public void SetSkin(int id) {
        Transform child = Instantiate(GameManager.Instance.skins[id].player, transform).transform;
        child.localPosition = new Vector3(0, 0, 0);
        child.localEulerAngles = new Vector3(0, -180, 0);
        child.localScale = new Vector3(1, 1, 1);
        child.gameObject.SetActive(true);
    }

    public void ChangeSkin(int id) {
        // The current skin child is found by its str_name component and destroyed before the new
        // one is added; Destroy takes effect at the end of the frame.
        Destroy(transform.GetComponentInChildren<str_name>().transform.gameObject);
        Transform child = Instantiate(GameManager.Instance.skins[id].player, transform).transform;
        child.localPosition = new Vector3(0, 0, 0);
        child.localEulerAngles = new Vector3(0, -180, 0);
        child.localScale = new Vector3(1, 1, 1);
        child.gameObject.SetActive(true);
    }
    
    void Restart () {
        // Static fields persist across scene loads, so each start resets them. GetDifficulty must
        // come after the speed reset because it adds onto playerSpeed.
        done = false;
        bl_move = false;
        box = box_;
        fl_scale = 1.8f;
        fl_camScale = 1;
        bl_sizeUp = false;
        playerSpeed = 50;
        scr_Perm.GetDifficulty ();
    }
    
    
    void Update () {
        if (Input.GetMouseButtonDown (0)) {
            // Stores the pointer x that maps to world x 0, so later drags are measured from where
            // the body already is.
            startInput = Input.mousePosition.x - rb.position.x * sens * (Screen.width / 720f);
        }
        
        if (Input.GetMouseButton (0)) {
            // Pixels become world units at sens times Screen.width/720 pixels per unit. On a
            // 1440-wide screen that is 16 pixels per unit, so a 160-pixel drag moves the target 10
            // units before clamping.
            v3_move.x = (Input.mousePosition.x - startInput) / sens / (Screen.width / 720f);
            if (v3_move.x > rand) {
                v3_move.x = rand;
            } else if (v3_move.x < rand * (-1)) {
                v3_move.x = rand * (-1);
            }
        }
        
        if (bl_sizeUp) {
            SizeUp ();
        }        
    }
    
    private float speedNow;
    
    void FixedUpdate () {
        if (scr_Game.bl_start) {
            // Sideways velocity is proportional to the gap to the target x; with a 0.02 s step the
            // gap is multiplied by 20.
            v3 = (v3_move - rb.position) * (1000 * Time.deltaTime);
            
            if (bl_move && speedNow < playerSpeed) {
                // Ramps by 1/50 of playerSpeed per physics step, so full speed takes 50 steps.
                speedNow += playerSpeed / 50;
            }   
            
            v3.z = bl_move ? speedNow : 0;
            
            rb.velocity = v3;
            v3_now.x = rb.position.x;
            v3_now.z = rb.position.z;
            v3_now.y = 0;
            
            // Rewriting the position with y 0 keeps the body on the ground plane whatever the
            // physics step produced.
            rb.position = v3_now;
            v3_Staubsauger = v3_now;
            v3_Staubsauger.z += 4.5f;
            v3_Staubsauger.y = 0;
            tr_targetStaubsauger.position = v3_Staubsauger;
        }
        
        if(!done) {
            v3_cameraX = tr.position - v3_cameraDistance;
            
            tr_camera.position = v3_cameraX;
        } else {
            // After done, the camera stops following and rotates toward an x tilt of -7.5 degrees
            // at 12 degrees per second.
            tr_camera.localRotation = Quaternion.RotateTowards(tr_camera.localRotation, Quaternion.Euler(v3_camEndLook), 12 * Time.deltaTime);
        }
    }
    
    void OnTriggerEnter (Collider other) {
        if(other.tag == "Stop") {
            speedNow = 0;
            trail.emitting = false;
            // Disabling the stop collider keeps this trigger from firing again for the same stop.
            other.GetComponent<BoxCollider>().enabled = false;
            box.enabled = false;
            bl_move = false;
            scr_Game.scr_cup[scr_Game.stageNow].bl_check = true;
            tr_targetStaubsauger.gameObject.SetActive(false);
            
        } else if (other.tag == "Ball") {
            other.gameObject.layer = 0;
        }
    }
    
    void OnTriggerStay (Collider other) {
        // Balls in contact are launched with v3_push only while the body is stopped.
        if (!bl_move && other.tag == "Ball") {
            other.GetComponent<Rigidbody>().velocity = v3_push;
        }
    }
    
    public static bool bl_sizeUp;
    public Transform staub_par;
    
    Vector3 v3_scaleTo;
    
    void SizeUp() {
        v3_scaleTo = Vector3.one * fl_scale;
        v3_scaleTo.y = 0.6666f * fl_scale;
        
        tr.localScale = Vector3.MoveTowards (tr.localScale, v3_scaleTo, Time.deltaTime * 2);
        v3_cameraDistance = Vector3.MoveTowards (v3_cameraDistance, v3_cameraDistanceTo * fl_camScale, 12 * Time.deltaTime);
        
        // Exact equality is reachable because MoveTowards returns the target itself once it is
        // within one step.
        if(tr.localScale == v3_scaleTo && v3_cameraDistance == v3_cameraDistanceTo * fl_camScale) {
            bl_sizeUp = false;
            bl_move = true;
            trail.emitting = true;
            tr_targetStaubsauger.localScale = tr.localScale;
            // The companion's parent grows by 0.2 on each completed size-up.
            staub_par.localScale += Vector3.one * 0.2f;
            
            if (perfect) {
                tr_targetStaubsaugerS.gameObject.SetActive(true);
            }
        }
    }
}
