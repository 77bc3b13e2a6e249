/*
 * A rotating bomb that removes itself once it falls below the screen. Its Hit sets the lives of
 * the Player object's Game10_Player to 0 and destroys the bomb.
 */
using UnityEngine;

public class Game10_Bomb : MonoBehaviour {
	
	bool canBeDead;
	Vector3 screen;
	GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () 
	{
		screen = Camera.main.WorldToScreenPoint(transform.position);
		// canBeDead turns on only after the bomb has been above -10 px on screen, so a bomb
		// spawned below the edge is not destroyed before it rises into view.
		if(canBeDead && screen.y < -20)
		{
			Destroy(gameObject);
		}
		else
		if(!canBeDead && screen.y > -10)
		{
			canBeDead = true;
		}
		
		transform.Rotate(new Vector3(0,0,50) * Time.deltaTime);
	
	}
	
	public void Hit()
	{
		player.GetComponent<Game10_Player>().lives = 0;
		Destroy(gameObject);
	}
}
