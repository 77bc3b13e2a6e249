/*
 * Drives a bomb: spins it each frame, removes it once it has risen into view and fallen off the
 * bottom, and on Hit charges a penalty that depends on the mode before destroying itself.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

    private bool canBeDead = false;
    private Vector3 screen;
    private GameManager gameManager;
    private CowBoy cowboy;

	// Use this for initialization
	void Awake () {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update()
    {
        screen = Camera.main.WorldToScreenPoint(transform.position);
        // canBeDead arms only after the bomb climbs above -10 px of screen y, so a bomb spawned
        // below the screen is not removed before it rises.
        if (canBeDead && screen.y < -20f)
        {
            Destroy(gameObject);
        }
        else if (!canBeDead && screen.y > -10)
        {
            canBeDead = true;
        }
        transform.Rotate(new Vector3(0,0,50)*Time.deltaTime);
    }

    public void Hit()
    {
        gameManager.PlayMetalhitSound();
        gameManager.ShakeCamera();
        if (gameManager.GetCurrentState() == GameManager.State.Classic)
        {
            Classic classic = (Classic)gameManager.GetGameState();
            classic.livesSubtract();
        }
        else if(gameManager.GetCurrentState()==GameManager.State.Arcade)
        {
            // The Arcade penalty applies only when Score is at least 10, so a score of 7 stays 7.
            if (gameManager.Score >= 10)
            {
                gameManager.Score = gameManager.Score - 10;
            }
        }
        Destroy(gameObject);
       
    }

}
