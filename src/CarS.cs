/*
 * Drives a spawned car along its local x axis, slowing while a click-toggled brake is on and
 * recovering toward its start speed, and swings it through a corner when its rot code asks. Start
 * reads the shared manager's game state and turn code. FixedUpdate moves and turns the car only
 * while MS.pause is 0 and physics is 0. Update matches click raycasts to this car's name. A
 * collision with a Car or Police object advances the manager's game state, pushes the rigidbody
 * and sets physics to 1, which ends scripted motion and lets Update show the hit particles.
 */
using UnityEngine;

[System.Serializable]
public class CarS : MonoBehaviour
{
    public float speed;
    /// <summary>
    /// Captured in Start after the random cut; acceleration never lifts speed above it.
    /// </summary>
    float maxSpeed;
    public float brake;
    private int braking;
    GameObject Manager;
    manager MS;
    /// <summary>
    /// Copied from the manager: 1 to 4 each arm a turn once x passes a threshold, 5 turns the car
    /// around the pivot held in Rot, and 0 drives straight.
    /// </summary>
    public int rot;
    public GameObject Rot;
    public GameObject clone;
    /// <summary>
    /// Set to 1 by a collision; from then on scripted movement, turning and click toggles stop and
    /// the rigidbody's forces move the car.
    /// </summary>
    public int physics;
    public GameObject ParticleHit;
    public Rigidbody rb;
    private Ray ray;
    private RaycastHit hit;

    public CarS()
    {
        speed = 5;
        brake = 1;
    }

    public virtual void Start()
    {
        Manager = GameObject.Find("Manager");
        MS = (manager) Manager.GetComponent(typeof(manager));
        // In a round (game 1) or after its crash (game 2) each car drives up to half a unit below
        // its set speed; the intro's cars keep theirs.
        if (MS.game == 1 || MS.game == 2) { speed += Random.Range(-0.5f, 0); }
        maxSpeed = speed;
        rot = MS.rot;
        rb = GetComponent<Rigidbody>();
    }

    public int stevec;

    public virtual void FixedUpdate()
    {
        // braking is the click toggle: 1 brakes by brake/10 per physics step, 0 speeds back up at half
        // that rate, brake/20.
        if (braking == 1 && speed > 0) { speed -= brake / 10; }
        if (braking == 0 && speed < maxSpeed) { speed += brake / 20; }
        if (speed < 0) { speed = 0; }
        if (speed > maxSpeed) { speed = maxSpeed; }
        // Only codes 0 to 4 translate; during a turn (5) motion comes from rotating the parent
        // pivot.
        if (MS.pause == 0 && rot < 5 && physics == 0) { transform.Translate(speed * Time.deltaTime, 0, 0); }
        if (MS.pause == 0 && physics == 0)
        {
            // Parenting the car to a fresh pivot makes the pivot's rotation carry it round the
            // corner; switching rot to 5 keeps the branch from firing again.
            if (rot == 1) { if (transform.position.x < 2.99f) { Rot = (GameObject)Instantiate(clone, new Vector3(0, 0.1f, -5), Quaternion.identity); transform.parent = Rot.transform; rot = 5; } }
            if (rot == 2) { if (transform.position.x > -2.89f) { Rot = (GameObject)Instantiate(clone, new Vector3(0, 0.1f, 5), Quaternion.identity); transform.parent = Rot.transform; rot = 5; } }
            if (rot == 3) { if (transform.position.x > -2) { Rot = (GameObject)Instantiate(clone, new Vector3(-5, 0.1f, 0), Quaternion.identity); transform.parent = Rot.transform; rot = 5; } }
            if (rot == 4) { if (transform.position.x < 2) { Rot = (GameObject)Instantiate(clone, new Vector3(5, 0.1f, 0), Quaternion.identity); transform.parent = Rot.transform; rot = 5; } }
            if (rot == 5)
            {
                // Turn rate scales with speed, so a stopped car halts mid-turn.
                Rot.transform.Rotate(0, -Time.deltaTime * speed * 14, 0);
                // The pivot starts at y 0 and turns negative, which Unity reports as falling from
                // 360, so the window between 200 and 270 catches it after about a quarter turn; it
                // then snaps to -90, frees the car, destroys the pivot and ends the turn with rot
                // 0.
                if (Rot.transform.eulerAngles.y < 270) { if (Rot.transform.eulerAngles.y > 200) { Vector3 euler = Rot.transform.eulerAngles; euler.y = -90; Rot.transform.eulerAngles = euler; transform.parent = null; UnityEngine.Object.Destroy(Rot); rot = 0; } }
            }
        }
    }

    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit) && MS.pause == 0 && physics == 0 && gameObject.tag == "Car")
            { //preveri če je zadel enega izmed avtomobilov v igri
                // Only the clicked car toggles; the name test works because the spawner gives each
                // car its own spawner's name.
                if (hit.transform.name == gameObject.name && braking == 0) { braking = 1; }
                else { if (hit.transform.name == gameObject.name && braking == 1) { braking = 0; } }
            }
            else
            {
                if (Physics.Raycast(ray, out hit) && MS.pause == 1 && physics == 0 && gameObject.tag == "Car" && MS.game == 3) //med pavzo in v rdeči luči
                {
                    if (hit.transform.name == gameObject.name && braking == 0) { braking = 1; }
                    else { if (hit.transform.name == gameObject.name && braking == 1) { braking = 0; } }
                    // Clicking this car during such a pause also resumes play.
                    MS.pause = 0;
                }
                else { if (!Physics.Raycast(ray, out hit)) { MS.pause = 0; } }
            }
        }
        // Once play is unpaused after a crash, the hit particles switch on and stay on.
        if (MS.pause == 0 && physics == 1 && !ParticleHit.activeSelf) { ParticleHit.SetActive(true); }
    }

    public virtual void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Car" || col.gameObject.tag == "Police")
        {
            // Only the first contact moves game 1 to 2 or 3 to 4; other states are kept.
            if (MS.game == 1) { MS.game = 2; }
            else { if (MS.game == 3) { MS.game = 4; } }
            // Dividing by Mathf.Rad2Deg turns degrees to radians; the push follows the car's heading,
            // scaled by 20 times its speed.
            rb.AddForce(20 * speed * Mathf.Cos(-transform.eulerAngles.y / Mathf.Rad2Deg), 0, 20 * speed * Mathf.Sin(-transform.eulerAngles.y / Mathf.Rad2Deg)); //dodal impulz, ki obrne avto v smeri trčenja
            // If the body already moves faster than 1.5, a small fixed push against the heading is
            // added.
            if (rb.velocity.magnitude > 1.5f) { rb.AddForce(-5 * Mathf.Cos(-transform.eulerAngles.y / Mathf.Rad2Deg), 0, -5 * Mathf.Sin(-transform.eulerAngles.y / Mathf.Rad2Deg)); }
            physics = 1;
        }
        // Touching the object named Destroyer removes the car, crashed or not.
        if (col.gameObject.name == "Destroyer")
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
