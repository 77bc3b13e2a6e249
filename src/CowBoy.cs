/*
 * Drives a sliceable cowboy: it plays a voice on spawn, gets a lifting force each physics step,
 * removes itself after rising into view and falling back off-screen, and on Hit replaces itself
 * with two halves and a splat.
 */
using UnityEngine;

public class CowBoy : MonoBehaviour {

    public GameObject left;
    public GameObject right;
    public GameObject splat;
    public float force;
    public float torque;
    
    private bool canBeDead = false;
    private Vector3 screen;
    private GameObject slicer;
    private GameManager gameManager;
    private float rotDir = 50f;

    void Awake()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.CowboySound();
    }

	// Use this for initialization
	void Start () {
        if (gameObject.tag == "Fruit")
        {
            slicer = GameObject.Find("Slicer");
        }
        if (Random.Range(0, 2) > 0)
        {
            rotDir = -50f;
        }

	}

    // Update is called once per frame
    void Update()
    {
        // Same arming rule as a bomb: the cowboy becomes removable only after its screen y passes
        // -10, then is destroyed below -20.
        screen = Camera.main.WorldToScreenPoint(this.transform.position);
        if (canBeDead && screen.y < -20f)
        {
            Destroy(gameObject);
        }
        else if (!canBeDead && screen.y > -10)
        {
            canBeDead = true;
        }


    }

    public void FixedUpdate()
    {

        // With gravity (0,-9.81,0), underTheLevel is 2.81; falling at vy = -5 gives a push of 7.81
        // along targetUp, so the faster it falls the harder it is pushed up.
        float underTheLevel = -Physics.gravity.y - 7;
        // The push points a third of the way from the cowboy's own up toward world up, which also
        // tips it upright.
        Vector3 targetUp = Vector3.Slerp(gameObject.transform.up, Vector3.up, 0.33f);
        gameObject.rigidbody.AddForce(targetUp * (-gameObject.rigidbody.velocity.y + underTheLevel));
    }

    public void Hit()
    {
        // The halves are pushed apart along transform.right and spun in opposite directions; the
        // splat goes at z = 1 at the cowboy's x and y.
        GameObject half = Instantiate(left, this.transform.position, this.transform.rotation) as GameObject;
        half.rigidbody.AddForce(-transform.right * force);
         half.rigidbody.AddTorque(new Vector3(0,0,torque));

        half = Instantiate(right, this.transform.position, this.transform.rotation) as GameObject;
        half.rigidbody.AddForce(transform.right * force);
        half.rigidbody.AddTorque(new Vector3(0, 0, -torque));


        Instantiate(splat, new Vector3(transform.position.x, transform.position.y, 1), this.transform.rotation);


        Destroy(gameObject);
    }

}
