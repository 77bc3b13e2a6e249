/*
 * Moves this object to the touch or mouse point each frame and casts a ray from the camera through
 * that point into layer 9. Every Fruit the ray hits is sliced and every Enemy is triggered. Each
 * fruit scores through AddScore according to gameManager's difficulty and raises
 * gameManager.CowboySlice, and every second fruit in one frame's hits adds a combo. Once a
 * Classic game has no lives left, or any other mode's time has ended, the collider is switched off
 * and nothing is sliced.
 */
using UnityEngine;

public class Slicer : MonoBehaviour 
{
	Vector3 pos;
	GameManager gameManager;
	void Awake()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	// Use this for initialization
	void Start () 
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(gameManager.GetCurrentState() == GameManager.State.Classic)
		{
			if(gameManager.Lives <= 0)
			{
				collider.enabled = false;
				return;
			}
		}
		else
		{
			if(gameManager.TimeEnd == true)
			{
				collider.enabled = false;
				return;
			}
		}
		
		if(Application.platform == RuntimePlatform.Android)
		{
			// Only a single touch slices; with no touch or with several touches the collider is
			// turned off below.
			if(Input.touchCount == 1)
			{
				int count = 0;
				pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 1));
				transform.position = new Vector3(pos.x,pos.y,0);

				RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.GetTouch(0).position),Mathf.Infinity,1<<9);
				foreach(RaycastHit hit in hits)
				{
					if(hit.collider.gameObject.tag == "Fruit")
					{
						count++;
						hit.collider.GetComponent<CowBoy>().Hit();
						gameManager.CowBoyHurt();
						AddScore(false);
						gameManager.CowboySlice+=1;
						// count resets after each combo, so three fruits under one ray give one
						// combo and four give two.
						if(count >= 2)
						{
							count = 0;
							gameManager.ComboSound();
							Instantiate(Resources.Load("Prefabs/Combotext"), new Vector3(transform.position.x,transform.position.y,transform.position.z), Quaternion.identity);
							AddScore(true);
						}
					}
					else 
						if(hit.collider.gameObject.tag == "Enemy")
					{
						hit.collider.GetComponent<Bomb>().Hit();
					}
				}
				collider.enabled = true;
			}
			else
			{
				collider.enabled = false;
			}
		}
		else
		{
			// The mouse path has no button check and never changes the collider, so just moving
			// the pointer over a fruit slices it.
			int count = 0;
			pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			transform.position = new Vector3(pos.x,pos.y,0);

			RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition),Mathf.Infinity,1<<9);
			Debug.Log(":::::::::::: " + hits.Length);
			foreach(RaycastHit hit in hits)
			{
				if(hit.collider.gameObject.tag == "Fruit")
				{
					count++;
					AddScore(false);
					hit.collider.GetComponent<CowBoy>().Hit();
					gameManager.CowBoyHurt();
					gameManager.CowboySlice+=1;

					if(count >= 2)
					{
						gameManager.ComboSound();
						count = 0;
						Debug.Log("::::::: Combo:");
						Instantiate(Resources.Load("Prefabs/Combotext"), new Vector3(transform.position.x,transform.position.y,transform.position.z), Quaternion.identity);
						AddScore(true);
					}
				}
				else 
					if(hit.collider.gameObject.tag == "Enemy")
				{
					hit.collider.GetComponent<Bomb>().Hit();
				}
			}
		}
	}
	
	/// <summary>
	/// Each fruit adds 3, 6 or 9 for Easy, Medium or Hard, and a combo adds 12, 20 or 30 on top.
	/// For example, two fruits on Medium give 6 + 6 + 20 = 32, and any other difficulty adds
	/// nothing.
	/// </summary>
	void AddScore(bool iscombo)
	{
		if(gameManager.CurrentGameDifficulties  == GameManager.GameDifficulties.Easy)
		{
			if(iscombo)
			{
				gameManager.Score += 12;
			}
			
			else
			{
				gameManager.Score += 3;
			}
		}
		else if(gameManager.CurrentGameDifficulties  == GameManager.GameDifficulties.Medium)
		{
			if(iscombo)
			{
				gameManager.Score += 20;
			}
			
			else
			{
				gameManager.Score += 6;
			}
		}
		else if(gameManager.CurrentGameDifficulties  == GameManager.GameDifficulties.Hard)
		{
			if(iscombo)
			{
				gameManager.Score += 30;
			}
			
			else
			{
				gameManager.Score += 9;
			}
		}

	}
}
