/*
 * Destroys its object about three seconds after its first frame; the IsInvoking check keeps later
 * frames from scheduling the destruction again.
 */
using UnityEngine;

public class CannonBallDestroyer : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	    if(!IsInvoking("AutoDestruct"))
        {
            Invoke("AutoDestruct",3f);
        }
	}

    private void AutoDestruct()
    {
        Destroy(this.gameObject);
    }

}
