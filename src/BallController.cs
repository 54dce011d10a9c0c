/*
 * Drives the player ball. While the player drags, FixedUpdate turns the drag into velocity changes
 * that also follow the camera rig's forward speed. LateUpdate then clamps the ball between the
 * side walls and inside a z window ahead of the main camera. Trigger contacts collect gems,
 * updating the counters and their localized labels, or launch the ball off jumpers. Hitting a
 * Death-tagged collider ends the game through GameManager and remembers that obstacle, so
 * DisableForHeart can hide it on a revive.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using UnityEngine.SceneManagement;

public class BallController : MonoBehaviour
{
    [SerializeField]
    private Rigidbody rb;

    [SerializeField]
    private float thrust = 0.12f;

    [SerializeField]
    private float wallDistance = 4.5f;

    [SerializeField]
    private float minCamDistance = 4f;
    [SerializeField]
    private float MaxCamDistance = 22f;

    [SerializeField]
    private TextMeshProUGUI text_counter;
    [SerializeField]
    private TextMeshProUGUI blue_counter;

    [SerializeField]
    private TextMeshProUGUI lvl_txt1;
    [SerializeField]
    private TextMeshProUGUI lvl_txt2;

    [SerializeField]
    private TextMeshProUGUI txtui1;
    [SerializeField]
    private TextMeshProUGUI txtui2;
    [SerializeField]
    private TextMeshProUGUI txtui3;
    [SerializeField]
    private TextMeshProUGUI txtui4;

    [SerializeField]
    private TextMeshPro TextLevelNumber;
    /// <summary>
    /// sensitivity scales screen pixels of drag into velocity change, and clampDelta caps the drag
    /// used in one physics step.
    /// </summary>
    public float sensitivity = 0.12f;
    public float clampDelta = 42;
    private Vector3 lastMousePos;
    public int counter = 0;
    public int bluecounter = 0;
    private GameObject EnemyForDisable;
    // Start is called before the first frame update
    void Start()
    {
        GameManager.singleton.StartGame();
        CheckLang();
    }
    private void CheckLang ()
    {
        // Status 1 fills English labels and 2 fills Farsi ones passed through Fa.faConvert. Any
        // other value leaves the labels as set in the scene.
        switch(SaveLoadManager.getLangStatus()) {
		case 1:
			// Eng
			lvl_txt1.text = SaveLoadManager.getLevel().ToString();
			// Shows the next level beside the current one, e.g. level 7 shows 7 and 8.
			lvl_txt2.text = (SaveLoadManager.getLevel()+1).ToString();
			txtui1.text = "Next Level";
			txtui2.text = "150";
			txtui3.text = "Tap to Continue";
			txtui4.text = "Menu";
			TextLevelNumber.text = "Level " + SaveLoadManager.getLevel().ToString();
			break;
        case 2:
			// Farsi
			lvl_txt1.text = Fa.faConvert(SaveLoadManager.getLevel().ToString());
			lvl_txt2.text = Fa.faConvert((SaveLoadManager.getLevel()+1).ToString());
			txtui1.text = Fa.faConvert("مرحله بعدی");
			txtui2.text = Fa.faConvert("150");
			txtui3.text = Fa.faConvert("بزن رو قلب جون بگیر");
			txtui4.text = Fa.faConvert("منو");
			TextLevelNumber.text = Fa.faConvert("مرحله " + SaveLoadManager.getLevel().ToString());
			break;
        }
    }
    private void Update()
    {
        // Button-down is reported per rendered frame, and FixedUpdate may not run in that frame.
        // Recording the press here keeps the first drag delta from being measured against an old
        // position.
        if (Input.GetMouseButtonDown(0))
        {
            lastMousePos = Input.mousePosition;
        }
    }
    private void FixedUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            lastMousePos = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))
        {
            // Previous minus current position, so dragging right gives negative x, which the later
            // negation turns into a push to the right. Screen y becomes world z.
            Vector3 delta = lastMousePos - Input.mousePosition;
            lastMousePos = Input.mousePosition;

            // E.g. a drag of (100, 0) pixels becomes (42, 0, 0) with clampDelta 42.
            Vector3 deltaVel = Vector3.ClampMagnitude(new Vector3(delta.x, 0, delta.y), clampDelta);

            Vector3 FV = GameManager.singleton.cameraController.rigid.velocity / 4.2f;
            // Each step adds camera velocity / 4.2, minus the scaled drag, minus a fifth of the
            // ball's own velocity as damping. Without drag this settles at 5 / 4.2 ≈ 1.19 times
            // the camera velocity. E.g. camera (0,0,4) and ball at rest gives a change of about
            // (0,0,0.95).
            Vector3 AV = -(deltaVel * sensitivity) - rb.velocity / 5;
            rb.AddForce(FV + AV, ForceMode.VelocityChange);
        }
        else
        {
            // While the ball rises faster than the camera, as after a jumper, it is left alone so
            // the arc is not damped.
            if (rb.velocity.y > GameManager.singleton.cameraController.rigid.velocity.y)
                return;

            // First blends 20% of the way toward the camera velocity, then applies the same
            // scaling and damping as the drag branch.
            Vector3 AV = Vector3.Lerp(rb.velocity, GameManager.singleton.cameraController.rigid.velocity, 0.2f) / 4.2f - rb.velocity / 5f;
            rb.AddForce(AV, ForceMode.VelocityChange);
        }
    }

    private void LateUpdate()
    {
        Vector3 pos = transform.position;

        // Keeps x within ±wallDistance, e.g. -4.5 to 4.5.
        if (transform.position.x < -wallDistance)
        {
            pos.x = -wallDistance;
        }
        else if (transform.position.x > wallDistance)
        {
            pos.x = wallDistance;
        }

        // Keeps z between camera z + 4 and camera z + 22 with the default distances.
        if (transform.position.z < Camera.main.transform.position.z + minCamDistance)
        {
            pos.z = Camera.main.transform.position.z + minCamDistance;
        } else if (transform.position.z > Camera.main.transform.position.z + MaxCamDistance)
        {
            pos.z = Camera.main.transform.position.z + MaxCamDistance;
        }

        // This moves the transform directly after physics, so the rigidbody's velocity is left
        // unchanged.
        transform.position = pos;
    }

    /// <summary>
    /// Hides the obstacle stored by the last Death collision; GameManager calls this from its
    /// reward callback. It expects that a Death collision has already set EnemyForDisable.
    /// </summary>
    public void DisableForHeart()
    {
        try
        {
            EnemyForDisable.SetActive(false);
        }
        catch (System.Exception)
        {
            throw;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // After the game has ended, collisions are ignored so EndGame does not run twice.
        if (GameManager.singleton.GameEnded)
        {
            return;
        }
        if (collision.gameObject.tag == "Death")
        {
            GameManager.singleton.EndGame(false);
            GameObject.FindObjectOfType<AudioManager>().Play("gameover");
            MMVibrationManager.Haptic(HapticTypes.Failure);
            try
            {
                // Stores the parent of the hit collider so the whole obstacle can be hidden if the
                // player revives.
                EnemyForDisable = collision.gameObject.transform.parent.gameObject;
            }
            catch (System.Exception)
            {
                throw;
            }
        }
    }

    private void OnTriggerEnter(Collider collision)
    {
        // GameManager.EndGame adds these counters to the saved totals only on a win.
        if (collision.gameObject.tag == "diamond")
        {
            Destroy(collision.gameObject);
            GameObject.FindObjectOfType<AudioManager>().Play("eat");
            MMVibrationManager.Haptic(HapticTypes.LightImpact);
            counter++;


            switch (SaveLoadManager.getLangStatus())
            {
                case 1:
                    // Eng
                    text_counter.text = counter.ToString();
                    break;
                case 2:
                    // Farsi
                    text_counter.text = Fa.faConvert(counter.ToString());
                    break;

            }
        }

        if (collision.gameObject.tag == "bluediamond")
        {
            Destroy(collision.gameObject);
            GameObject.FindObjectOfType<AudioManager>().Play("eat");
            MMVibrationManager.Haptic(HapticTypes.LightImpact);
            bluecounter++;
            // The blue label appears when the first blue gem is collected.
            blue_counter.gameObject.SetActive(true);


            switch (SaveLoadManager.getLangStatus())
            {
                case 1:
                    // Eng
                    blue_counter.text = bluecounter.ToString();
                    break;
                case 2:
                    // Farsi
                    blue_counter.text = Fa.faConvert(bluecounter.ToString());
                    break;

            }
        }

        if (collision.gameObject.tag == "jumper")
        {
            Debug.Log("jump");
            // Clearing the constraints lifts the Y freeze so the ball can leave the plane. A held
            // press launches at (0,20,16), otherwise at (0,5,4).
            rb.constraints = RigidbodyConstraints.None;
            if (Input.GetMouseButton(0))
            {
                rb.velocity = new Vector3(0,20,16);
            } else
            {
                rb.velocity = new Vector3(0,5,4);
            }
            MMVibrationManager.Haptic(HapticTypes.MediumImpact);


            GameObject.FindObjectOfType<AudioManager>().Play("jump");

            StartCoroutine(wait2sec());
        }
    }
    private System.Collections.IEnumerator wait2sec()
    {
        yield return new WaitForSeconds(2f);
        // Snaps y back to 0 before freezing Y and rotation again. WaitForSeconds counts scaled
        // time, so at timeScale 0.1 the 2 seconds last about 20 real seconds.
        rb.transform.position = new Vector3(rb.transform.position.x, 0, rb.transform.position.z);
        rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
    }
}
