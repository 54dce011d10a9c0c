/*
 * Picks one random colour theme each time the scene starts and applies it to the camera background
 * and the shared materials. It then sets the camera rig moving forward at a constant speed through
 * its Rigidbody.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField]
    public Rigidbody rigid;

    public Material FloorMaterial;
    public Material BallMaterial;
    public Material GoodMaterial;
    public Material DeathMaterial;

    public Color[] Background;
    public Color[] Floor;
    public Color[] Good;
    public Color[] Death;

    // Start is called before the first frame update
    void Start()
    {
        Camera cam = GetComponent<Camera>();
        cam.clearFlags = CameraClearFlags.SolidColor;


        // The integer overload excludes 15, giving indices 0 to 14, so each colour array needs at
        // least 15 entries.
        int rndm = Random.Range(0, 15);
        cam.backgroundColor = Background[rndm];
        
        FloorMaterial.color = Floor[rndm];
        BallMaterial.color = Good[rndm];
        GoodMaterial.color = Good[rndm];
        DeathMaterial.color = Death[rndm];

        setSpeed(1.9550002f);
    }

    public void setSpeed(float f)
    {
        // E.g. 108 × 1.955 × 0.02 ≈ 4.22 units per second forward.
        rigid.velocity = Vector3.forward * 108f * f * Time.fixedDeltaTime;
    }
}
