/*
 * Runs one timed arcade round as a game state. Init resets the counters, builds the HUD and an
 * off-screen pause overlay, creates the player and wall objects, and starts a Ready/Go coroutine
 * that unlocks play about two seconds later. Each side button starts a Spawn coroutine that throws
 * a random, difficulty-dependent sequence of Cowboy and Bomb prefabs from that side, and the side
 * stays locked until the sequence ends. Update drives the countdown through Timer and copies the
 * manager's score and slice count into labels. When the clock runs out, the round reports success
 * or failure against the difficulty's minimum score and changes state three seconds later. Every
 * coroutine runs on the game manager, and Exit stops them before destroying what Init created.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Driven by the manager through Init, Update and Exit; the constructor builds nothing, so every UI
/// field is null until Init runs.
/// </summary>
public class Arcade: GameState
{
	
	private UIButton resumeButton;
	
	private UIButton menuButton;
	
	private UIButton storeButton;
	
	private UIButton pauseButton;
	
	private UISprite pauseSprite;
	
	private UISprite backgroundSprite;
	
	private UISprite ButtonBackSprite;
	private UISprite ButtonBackSpriteRodleft;
	private UISprite ButtonBackSpriteRodRight;
	
	public float upForce = 300;
	public float leftRightForce = 200;
	
	public float maxX = 0.3f;
	public float minX = 0.9f;
	
	private UIButton pushButtonLeft;
	
	private UIButton pushButtonRight;
	
	private UISprite pipe1;
	private UISprite pipe2;
	
	public GameObject player;
	public GameObject spawner;
	public GameObject backwall;

	
	/// <summary>
	/// Countdown in seconds. SetGameRules replaces the 5 set here and in the constructor for Easy,
	/// Medium and Hard, so 5 only remains if the difficulty is none of those.
	/// </summary>
	private float startTime = 5;
	public float spawnTime = 3;
	/// <summary>
	/// Both sides' Spawn coroutines share this field, but each reads it right after setting it and
	/// before its first yield, so overlapping left and right sequences cannot change each other's
	/// pattern choice.
	/// </summary>
	private int randomCallingBombAndFruit;
	
	private UIText textManager;
	
	private UISprite cowboyHead;

	
	private UITextInstance scoreText;
	private UITextInstance scoreText2;
	private UITextInstance timeText;
	
	private UITextInstance GameOverText;
	
	private UITextInstance sliceCowboy1;
	private UITextInstance sliceCowboy2;
	
	private int displaySeconds;
	private int displayMinutes;
	private float Timeleft;
	
	/// <summary>
	/// True while the countdown must not advance: it is set at time up and while the game is
	/// paused, and cleared on resume. Update skips Timer while it is true.
	/// </summary>
	private bool isTimeFinished;
	
	private UISprite readySprite;
	private UISprite goSprite;
	

	/// <summary>
	/// Becomes true only when ReadyGoText finishes; until then Timer does nothing and the side
	/// buttons ignore taps.
	/// </summary>
	private bool isReady;
	
	private UISprite boardBackgroundSprite;
	private UIButton boardMenuButton;
	private UIButton boardReplayButton;
	private UISprite boardButtonBackSprite;
	private UISprite boardButtonBackSpriteRodleft;
	private UISprite boardButtonBackSpriteRodRight;
	
	private Game10_SpawnFruit buttonSpawner;
	
	private GameObject go,go2;
	
	/// <summary>
	/// Score needed at time up for Success rather than Fail.
	/// </summary>
	private int minScore;
	
	/// <summary>
	/// Per-side lock, cleared when that side's button starts a Spawn sequence and set again after
	/// the sequence's last throw, so each side runs at most one sequence at a time.
	/// </summary>
	private bool CanSpawnLeft,CanSpawnRight;
	
	public Arcade(GameManager gameManager)
	{
		this.gameManager = gameManager;
		isTimeFinished = false;
	
		startTime = 5;
		
		
		
	}
	
	/// <summary>
	/// Maps difficulty to round length and pass mark: Easy 75 s and 30, Medium 60 s and 40, Hard 45
	/// s and 50. Init calls it each round, so a new round picks up the current difficulty.
	/// </summary>
	private void SetGameRules()
	{
		
		if(gameManager.CurrentGameDifficulties == GameManager.GameDifficulties.Easy)
		{
			startTime = 75;
			minScore = 30;
		}
		else if(gameManager.CurrentGameDifficulties == GameManager.GameDifficulties.Medium)
		{
			startTime = 60;
			minScore = 40;
		}
		else if(gameManager.CurrentGameDifficulties == GameManager.GameDifficulties.Hard)
		{
			startTime = 45;
			minScore = 50;
		}
	}
	
	
	/// <summary>
	/// Shows Ready, swaps it for Go after disappearTime seconds, hides Go after the same delay
	/// again, and only then unlocks play. Init passes 1, so play starts about two seconds after
	/// Init.
	/// </summary>
	IEnumerator ReadyGoText(float disappearTime)
	{
		
		yield return new WaitForSeconds(disappearTime);	
		readySprite.hidden = true;
		goSprite.hidden = false;
		yield return new WaitForSeconds(disappearTime);	
		
		goSprite.hidden = true;
		
		isReady = true;
	}
	
	IEnumerator FlyingTime(float flyingTime)
	{
		
		yield return new  WaitForSeconds(flyingTime);
		
	}
	
	/// <summary>
	/// Throws one random pattern from one side. Each difficulty picks between two patterns with an
	/// int Random.Range whose upper bound is exclusive: Easy gets 1 or 2, Medium 2 or 3, Hard 3 or
	/// 4. Cowboys follow the isright direction and bombs the isleft one. If the difficulty matches
	/// none of the three, nothing is thrown and the side's lock is not reopened.
	/// </summary>
	IEnumerator Spawn(float spawnTime,bool isleft,Vector3 spawnPosition,bool isright)
	{
		if(gameManager.CurrentGameDifficulties == GameManager.GameDifficulties.Easy)
		{
			randomCallingBombAndFruit = UnityEngine.Random.Range(1, 3);
			
			// With the 0.2 s spawnTime the buttons pass, this throws a Cowboy at 0.2 s and bombs
			// at 0.9 s and 1.6 s, so the side reopens 1.6 s after the tap.
			if(randomCallingBombAndFruit == 1)
			{
				
				yield return new WaitForSeconds(spawnTime);
				
				SpawnFruit(isright,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.5f);	
				
				SpawnBomb(isleft,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.5f);	
				
				SpawnBomb(isleft,spawnPosition);
				
				if(isleft)
					CanSpawnLeft = true;
				else
					CanSpawnRight = true;
				
				
			}
			else if(randomCallingBombAndFruit == 2)
			{
				
				// Two Cowboys 0.2 s apart, then three bombs 0.7 s apart; with spawnTime 0.2 the
				// side reopens after 2.5 s.
				yield return new WaitForSeconds(spawnTime);
				SpawnFruit(isright,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime);
				SpawnFruit(isright,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.5f);	
				SpawnBomb(isleft,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.5f);	
				SpawnBomb(isleft,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.5f);	
				SpawnBomb(isleft,spawnPosition);
				
				if(isleft)
					CanSpawnLeft = true;
				else
					CanSpawnRight = true;
			
			}
		
		}
		else if(gameManager.CurrentGameDifficulties == GameManager.GameDifficulties.Medium)
		{
			randomCallingBombAndFruit = UnityEngine.Random.Range(2, 4);
			// Same sequence and timing as Easy's second pattern: 2.5 s in total with spawnTime
			// 0.2.
			if(randomCallingBombAndFruit == 2)
			{
				
				yield return new WaitForSeconds(spawnTime);
				
				SpawnFruit(isright,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime);
				SpawnFruit(isright,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.5f);
				SpawnBomb(isleft,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.5f);
				SpawnBomb(isleft,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.5f);
				SpawnBomb(isleft,spawnPosition);
				
				if(isleft)
					CanSpawnLeft = true;
				else
					CanSpawnRight = true;
				
				
			}
			else if(randomCallingBombAndFruit == 3)
			{
				
				// Longest pattern: bomb, Cowboy, bomb, Cowboy, then four bombs. With spawnTime 0.2
				// the waits are 0.7, 0.2, 0.7, 0.2, 0.7, 0.7, 0.7 and 0.5 s, so the side reopens
				// after 4.4 s.
				yield return new WaitForSeconds(spawnTime + 0.5f);
				SpawnBomb(isleft,spawnPosition);
			
				yield return new WaitForSeconds(spawnTime);
				SpawnFruit(isright,spawnPosition);

				
				yield return new WaitForSeconds(spawnTime + 0.5f);
				SpawnBomb(isleft,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime);
				SpawnFruit(isright,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.5f);
				SpawnBomb(isleft,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.5f);
				SpawnBomb(isleft,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.5f);
				SpawnBomb(isleft,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.3f);
				SpawnBomb(isleft,spawnPosition);
				if(isleft)
					CanSpawnLeft = true;
				else
					CanSpawnRight = true;
			
			}
						
		}
		else if(gameManager.CurrentGameDifficulties == GameManager.GameDifficulties.Hard)
		{
			
			randomCallingBombAndFruit = UnityEngine.Random.Range(3, 5);
		
			if(randomCallingBombAndFruit == 3)
			{
				// Bomb, two Cowboys, two bombs, then a Cowboy. The waits of 0.2, 0.2, 0.5, 0.7,
				// 0.5 and 0.2 s add up to 2.3 s with spawnTime 0.2.
				yield return new WaitForSeconds(spawnTime);
				SpawnBomb(isleft,spawnPosition);
				yield return new WaitForSeconds(spawnTime);
				SpawnFruit(isright,spawnPosition);
				yield return new WaitForSeconds(spawnTime + 0.3f);	
				SpawnFruit(isright,spawnPosition);
				
				
				yield return new WaitForSeconds(spawnTime + 0.5f);
				SpawnBomb(isleft,spawnPosition);
								
				yield return new WaitForSeconds(spawnTime + 0.3f);
				SpawnBomb(isleft,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime);	
				SpawnFruit(isright,spawnPosition);
				
			
				if(isleft)
					CanSpawnLeft = true;
				else
					CanSpawnRight = true;
			
			
			}
			else if(randomCallingBombAndFruit == 4)
			{
				// Four Cowboys and four bombs interleaved, with waits adding up to 3.4 s when
				// spawnTime is 0.2.
				yield return new WaitForSeconds(spawnTime);
				
				SpawnFruit(isright,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.3f);
			
				SpawnBomb(isleft,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime);
				SpawnFruit(isright,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime);
				SpawnFruit(isright,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.5f);
				
				SpawnBomb(isleft,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime);
				SpawnFruit(isright,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.5f);
				
				SpawnBomb(isleft,spawnPosition);
				
				yield return new WaitForSeconds(spawnTime + 0.5f);
				
				SpawnBomb(isleft,spawnPosition);
				
				if(isleft)
					CanSpawnLeft = true;
				else
					CanSpawnRight = true;
		
			}
		}
	}

	
	
	/// <summary>
	/// Slides the pause overlay in or out over the given seconds using easeEffect. Pausing freezes
	/// the countdown first, starts the slides after 0.1 s, then flips the manager's pause and shows
	/// a banner 0.2 s later, about when a 0.2 s slide ends. Resuming hides ads and flips pause
	/// before it waits, then slides every piece back out, restores the HUD the pause button hid and
	/// lets the countdown run again.
	/// </summary>
	IEnumerator AnimateUI(float seconds, bool isPause,Func<float, float> easeEffect)
	{
		
		if(isPause)
		{
			
			isTimeFinished = true;
			
			yield return new WaitForSeconds(0.1f);
			// Targets are fractions of Screen.width. x 0 lines the background up with the left
			// edge; the other pieces land between 5% and 74% of the width.
			backgroundSprite.positionTo(seconds,new Vector3(Screen.width*0,backgroundSprite.position.y,backgroundSprite.position.z),easeEffect);
			
			ButtonBackSprite.positionTo(seconds,new Vector3(Screen.width*0.5f,ButtonBackSprite.position.y,ButtonBackSprite.position.z),easeEffect);
			
			ButtonBackSpriteRodleft.positionTo(seconds,new Vector3(Screen.width*0.65f,ButtonBackSpriteRodleft.position.y,ButtonBackSpriteRodleft.position.z),easeEffect);
			
			ButtonBackSpriteRodRight.positionTo(seconds,new Vector3(Screen.width*0.74f,ButtonBackSpriteRodRight.position.y,ButtonBackSpriteRodRight.position.z),easeEffect);
			
			
			pauseSprite.positionTo(seconds,new Vector3(Screen.width*0.05f,pauseSprite.position.y,pauseSprite.position.z),easeEffect);
			
			resumeButton.positionTo(seconds,new Vector3(Screen.width*0.63f,resumeButton.position.y,resumeButton.position.z),easeEffect);
			
			menuButton.positionTo(seconds,new Vector3(Screen.width*0.65f,menuButton.position.y,menuButton.position.z),easeEffect);
			
			
			
			

			yield return new WaitForSeconds(0.2f);
			
			gameManager.FlipPause();
			
			gameManager.advertisements.ShowBannerAds();
		}
		else
		{
			gameManager.advertisements.HideAds();
			gameManager.FlipPause();
			
			yield return new WaitForSeconds(0.1f);		
			// Moves each piece a full screen width to the left, matching the -1 horizontal offset
			// PauseScreen starts it at.
			backgroundSprite.positionTo(seconds,new Vector3(Screen.width*(-1),backgroundSprite.position.y,backgroundSprite.position.z),easeEffect);
			
			ButtonBackSprite.positionTo(seconds,new Vector3(Screen.width*(-1),ButtonBackSprite.position.y,ButtonBackSprite.position.z),easeEffect);
			
			ButtonBackSpriteRodleft.positionTo(seconds,new Vector3(Screen.width*(-1),ButtonBackSpriteRodleft.position.y,ButtonBackSpriteRodleft.position.z),easeEffect);
			
			ButtonBackSpriteRodRight.positionTo(seconds,new Vector3(Screen.width*(-1),ButtonBackSpriteRodRight.position.y,ButtonBackSpriteRodRight.position.z),easeEffect);
			
			
			pauseSprite.positionTo(seconds,new Vector3(Screen.width*(-1),pauseSprite.position.y,pauseSprite.position.z),easeEffect);
			
			resumeButton.positionTo(seconds,new Vector3(Screen.width*(-1),resumeButton.position.y,resumeButton.position.z),easeEffect);
			
			menuButton.positionTo(seconds,new Vector3(Screen.width*(-1),menuButton.position.y,menuButton.position.z),easeEffect);
			
			
			pauseButton.hidden = false;
			pushButtonLeft.hidden = false;
			pushButtonRight.hidden = false;
			scoreText2.hidden = false;
			scoreText.hidden = false;
			timeText.hidden = false;
			
			
			sliceCowboy1.hidden = false;
			sliceCowboy2.hidden = false;
			
			cowboyHead.hidden = false;
			
			pipe1.hidden = false;
			pipe2.hidden = false;
			
			isTimeFinished = false;
		}
	}
	
	/// <summary>
	/// Builds the pause overlay once per round. Every piece is sized by the manager's uiScale and
	/// placed at horizontal offset -1, left of the visible screen, so only AnimateUI brings it into
	/// view. The handlers wired here either start the slide-out or leave for the main menu.
	/// </summary>
	private void PauseScreen()
	{
		backgroundSprite = gameManager.mainMenuToolkit.addSprite("background.jpg",0,0,UIZ.GUI_FOREGROUND_BACK);
		backgroundSprite.setSize(Screen.width,Screen.height);
		backgroundSprite.positionFromTopLeft(0,-1);
		
		ButtonBackSprite = gameManager.mainMenuToolkit.addSprite("hozizontalrod.png");
		ButtonBackSprite.setSize(ButtonBackSprite.width*gameManager.uiScale.x,ButtonBackSprite.height*gameManager.uiScale.y);
		ButtonBackSprite.positionFromTopLeft(0.1f,-1);
		
		
		ButtonBackSpriteRodleft = gameManager.mainMenuToolkit.addSprite("woodvertical1.png",0,0,UIZ.TOP_LAYER);
		ButtonBackSpriteRodleft.setSize(ButtonBackSpriteRodleft.width*gameManager.uiScale.x,ButtonBackSpriteRodleft.height*gameManager.uiScale.y);
		ButtonBackSpriteRodleft.positionFromTopLeft(0.05f,-1);
		
		ButtonBackSpriteRodRight = gameManager.mainMenuToolkit.addSprite("woodvertical1.png",0,0,UIZ.TOP_LAYER);
		ButtonBackSpriteRodRight.setSize(ButtonBackSpriteRodRight.width*gameManager.uiScale.x,ButtonBackSpriteRodRight.height*gameManager.uiScale.y);
		ButtonBackSpriteRodRight.positionFromTopLeft(0.05f,-1);
		
		pauseSprite = gameManager.mainMenuToolkit.addSprite("pauselabel.png",0,0,UIZ.GUI_BUTTONS);
		pauseSprite.setSize(pauseSprite.width*gameManager.uiScale.x,pauseSprite.height*gameManager.uiScale.y);
		pauseSprite.positionFromTopLeft(0.1f,-1);
		
		resumeButton = UIButton.create(gameManager.mainMenuToolkit,"Resume.png","Resume.png", 0,0);
		resumeButton.setSize(resumeButton.width*gameManager.uiScale.x,resumeButton.height*gameManager.uiScale.y);
		resumeButton.positionFromTopLeft(0.15f,-1);
		
		resumeButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
		resumeButton.touchDownSound = gameManager.buttonSound;
		resumeButton.onTouchUpInside += delegate(UIButton sender)
		{
			
			// Linear slide-out over 0.2 s; AnimateUI does all of the resume work.
			gameManager.StartCoroutine(this.AnimateUI(0.2f,false,Easing.Linear.easeIn));
		};
		
		
		

		menuButton = UIButton.create(gameManager.mainMenuToolkit,"menu.png","menu.png", 0, 0,UIZ.TOP_LAYER);
		menuButton.setSize(menuButton.width*gameManager.uiScale.x,menuButton.height*gameManager.uiScale.y);
		menuButton.positionFromTopLeft(0.32f,-1);
		menuButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
		
		menuButton.touchDownSound = gameManager.buttonSound;
		menuButton.onTouchUpInside += delegate(UIButton sender)
		{
			// The overlay is only reachable after AnimateUI has flipped pause, so this flip undoes
			// that before the state changes to the main menu.
			gameManager.FlipPause();
			gameManager.ChangeState(GameManager.State.MainMenu);
			
		};
	}
	
	private void ShowPauseScreen(bool isShow)
	{
		 
		
	}
	
	/// <summary>
	/// Also destroys pauseButton, which Init creates as part of the HUD; Exit relies on this and
	/// does not destroy that button itself.
	/// </summary>
	private void DestroyPauseScreen()
	{
		resumeButton.destroy();
		menuButton.destroy();
		pauseSprite.destroy();
		backgroundSprite.destroy();
		pauseButton.destroy();
		ButtonBackSprite.destroy();
		ButtonBackSpriteRodleft.destroy();
		ButtonBackSpriteRodRight.destroy();
		
	}

	
	/// <summary>
	/// Creates a Cowboy prefab at spawnPosition with a random z tilt and pushes it up by 350 to
	/// 549. isright gives an x push of 200 to 249, and false gives a negative push of roughly -200
	/// to -250. The left button passes true from x -5.5 and the right button passes false from x
	/// 5.5, so both sides throw toward the middle.
	/// </summary>
	private void SpawnFruit(bool isright,Vector3 spawnPosition)
	{
		go = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Cowboy"), spawnPosition , Quaternion.Euler(0,0,UnityEngine.Random.Range(-50,50))) as GameObject;
		if(isright)
		{
			go.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(200,250),UnityEngine.Random.Range(350,550),0));
			gameManager.StartCoroutine(FlyingTime(0.1f));
		}
		else
		{
			go.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(-200,-250),UnityEngine.Random.Range(350,550),0));
		}
	
	
	}
	/// <summary>
	/// Mirrors SpawnFruit with the Bomb prefab, steered by isleft. Both buttons pass the same value
	/// for isleft and isright, so bombs and Cowboys from one side fly the same way.
	/// </summary>
	private void SpawnBomb(bool isleft,Vector3 spawnPosition)
	{
		GameObject go2 = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Bomb"), spawnPosition , Quaternion.Euler(0,0,UnityEngine.Random.Range(-50,50))) as GameObject;
		if(isleft)
		{
			go2.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(200,250),UnityEngine.Random.Range(350,550),0));
		}
		else
		{
			go2.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(-200,-250),UnityEngine.Random.Range(350,550),0));
		}
	
	}
	
	/// <summary>
	/// Holds the time-up screen for 3 seconds before handing over to the GameOver state.
	/// </summary>
	IEnumerator GameOver()
	{
		yield return new WaitForSeconds(3);	
		gameManager.ChangeState(GameManager.State.GameOver);
		GameOverText.text = string.Empty;
	}
	/// <summary>
	/// Toggles only the core HUD; Timer hides the slice counter, the head and the pipes itself
	/// before calling this.
	/// </summary>
	public void ButtonHide(bool isHide)
	{
		pauseButton.hidden = isHide;
		pushButtonLeft.hidden = isHide;
		pushButtonRight.hidden = isHide;
		scoreText2.hidden = isHide;
		scoreText.hidden = isHide;
		timeText.hidden = isHide;
	}
	
	/// <summary>
	/// Counts down by frame time and shows whole minutes and seconds: startTime 75 shows "1 : 15",
	/// and 65.4 shows "1 : 5" because seconds are not padded. The int casts truncate, so the end
	/// test already holds once less than a second is left, for example at 0.98 s. Setting
	/// isTimeFinished makes Update stop calling this, so the end block runs once. Success needs a
	/// Score of at least minScore; on Medium, 40 passes and 39 fails.
	/// </summary>
	public void Timer()
	{
		if(isReady)
		{
			startTime  -= Time.deltaTime;
			displayMinutes = (int)(startTime/60);
			displaySeconds = (int)(startTime%60);
			timeText.text = displayMinutes.ToString()+" : "+displaySeconds.ToString();
			if(displayMinutes == 0 && displaySeconds == 0)
			{
				
						
				  GameOverText.hidden = false;
	              timeText.hidden = true;
				  isTimeFinished = true;
				

				
				  displayMinutes = 0;
				  displaySeconds = 0;
				
				  sliceCowboy1.hidden = true;
				  sliceCowboy2.hidden = true;
			
				  cowboyHead.hidden = true;
				
				  pipe1.hidden = true;
				  pipe2.hidden = true;
				
				  ButtonHide(true);
				  gameManager.TimeEnd = true;
				
				  if(gameManager.Score >= minScore)
					  gameManager.Success();
				  else
					 gameManager.Fail();
				
				  gameManager.StartCoroutine(this.GameOver());	
				
			}
			
		}
	}
	
	/// <summary>
	/// Resets the round: score and slice count to 0, lives to 3, both spawn locks open, and play
	/// locked until Ready/Go ends. Any object still named Wall is destroyed before a new Wall
	/// prefab is created and given that name, which removes a wall left from an earlier round.
	/// </summary>
	public override void Init()
	{
		
		gameManager.advertisements.HideAds();
		gameManager.StopMusic();
		isReady = false;
		CanSpawnRight = true;
		CanSpawnLeft = true;
		gameManager.Score = 0;
		gameManager.CowboySlice = 0;
		
		
		
		GameObject wall = GameObject.Find("Wall");
		if(wall!=null)
		{
			UnityEngine.Object.Destroy(wall);	
		}
		
		SetGameRules();
		
		gameManager.Lives = 3;
		gameManager.TimeEnd = false;
		
		
		textManager = new UIText(gameManager.fontToolKit,"englishFont", "englishFont.png");
        
        scoreText = textManager.addTextInstance("Score ",0f,0f,0.5f*gameManager.uiScale.x,UIZ.GUI_BUTTONS);
        scoreText.positionFromTopLeft(0.08f,0.13f);
		
		
		scoreText2 = textManager.addTextInstance(string.Empty,0f,0f,0.5f*gameManager.uiScale.x,UIZ.GUI_BUTTONS);
        scoreText2.positionFromTopLeft(0.13f,0.13f);
		
		
		timeText = textManager.addTextInstance(string.Empty,0f,0f,0.5f*gameManager.uiScale.x,UIZ.GUI_BUTTONS);
        timeText.positionFromTopLeft(0.2f,0.03f);
		
		
		GameOverText = textManager.addTextInstance("TIME UP",0f,0f,1.5f*gameManager.uiScale.x,UIZ.GUI_BUTTONS);
        GameOverText.positionFromTopLeft(0.4f,0.3f);
		GameOverText.hidden = true;
		
		
		cowboyHead = gameManager.mainMenuToolkit.addSprite("cowboyHead.png",0,0,UIZ.GUI_CONTROLS);
		cowboyHead.setSize(cowboyHead.width*gameManager.uiScale.x,cowboyHead.height*gameManager.uiScale.y);
		cowboyHead.positionFromTopLeft(0.01f,0.000f);
		
		
		sliceCowboy1 = textManager.addTextInstance("X",0f,0f,0.5f*gameManager.uiScale.x,UIZ.GUI_BUTTONS);
        sliceCowboy1.positionFromTopLeft(0.01f,0.1f);
		
		// Starts at 0 from the reset above; Update keeps this label and scoreText2 in step with
		// the manager.
		sliceCowboy2 = textManager.addTextInstance(string.Empty+gameManager.CowboySlice,0f,0f,0.5f*gameManager.uiScale.x,UIZ.GUI_BUTTONS);
        sliceCowboy2.positionFromTopLeft(0.01f,0.13f);
		
		
		pipe1 = gameManager.mainMenuToolkit.addSprite("pipeLeft.png",0,0,UIZ.GUI_CONTROLS);
		pipe1.setSize(pipe1.width*gameManager.uiScale.x,pipe1.height*gameManager.uiScale.y);
		pipe1.positionFromTopLeft(0.48f,0.000f);
		
		pipe2 = gameManager.mainMenuToolkit.addSprite("pipeRight.png",0,0,UIZ.GUI_CONTROLS);
		pipe2.setSize(pipe2.width*gameManager.uiScale.x,pipe2.height*gameManager.uiScale.y);
		pipe2.positionFromTopLeft(0.50f,0.865f);
		
		PauseScreen();
		
		
		player = UnityEngine.Object.Instantiate(Resources.Load("prefabs/Slicer")) as GameObject;
		player.name  = "Slicer";
		
		backwall = UnityEngine.Object.Instantiate(Resources.Load("prefabs/Wall")) as GameObject;
		backwall.name = "Wall";
		
		pushButtonLeft = UIButton.create(gameManager.mainMenuToolkit,"buttonyellow.png","buttonyellow.png",0, 0);
		pushButtonLeft.setSize(pushButtonLeft.width*gameManager.uiScale.x,pushButtonLeft.height*gameManager.uiScale.y);
		pushButtonLeft.positionFromTopLeft(0.78f,0.01f);
		
		// Taps are ignored until Ready/Go ends and while this side's sequence runs. The lock can
		// close after StartCoroutine because every pattern waits before its first throw, so the
		// coroutine cannot reopen the lock first.
		pushButtonLeft.onTouchUpInside += delegate(UIButton sender)
		{
			if(isReady && CanSpawnLeft)
			{
				gameManager.StartCoroutine(Spawn(0.2f,true,new Vector3(-5.5f,1,0),true));
				CanSpawnLeft = false;
			}
			
		};
		
		pushButtonRight = UIButton.create(gameManager.mainMenuToolkit,"buttonyellow.png","buttonyellow.png",0, 0);
		pushButtonRight.setSize(pushButtonRight.width*gameManager.uiScale.x,pushButtonRight.height*gameManager.uiScale.y);
		pushButtonRight.positionFromTopLeft( 0.78f,0.85f);

		// Same for the right side, throwing from x 5.5 with both direction flags false, so objects
		// fly left.
		pushButtonRight.onTouchUpInside += delegate(UIButton sender)
		{
			
			if(isReady && CanSpawnRight)
			{
				gameManager.StartCoroutine(Spawn(0.2f,false,new Vector3(5.5f,1,0),false));
				CanSpawnRight = false;
			}
		};

		pauseButton = UIButton.create(gameManager.mainMenuToolkit, "player_pause.png","player_pause.png",0, 0);
		pauseButton.setSize(pauseButton.width*gameManager.uiScale.x,pauseButton.height*gameManager.uiScale.y);
		pauseButton.positionFromTopLeft(0,0.92f);

		// Hides the HUD, including the time-up text, and starts the eased slide-in; AnimateUI then
		// freezes the countdown.
		pauseButton.onTouchUpInside += delegate(UIButton sender)
		{
			pauseButton.hidden = true;
			pushButtonLeft.hidden = true;
			pushButtonRight.hidden = true;
			scoreText2.hidden = true;
			scoreText.hidden = true;
			timeText.hidden = true;
			GameOverText.hidden = true;
			sliceCowboy1.hidden = true;
			sliceCowboy2.hidden = true;
			
			cowboyHead.hidden = true;
			
			pipe1.hidden = true;
			pipe2.hidden = true;
			
			gameManager.StartCoroutine(this.AnimateUI(0.2f,true,Easing.Sinusoidal.easeIn));
		};
		
		// Ready starts visible and Go starts hidden; ReadyGoText swaps them and then hides both.
		readySprite = gameManager.mainMenuToolkit.addSprite("Ready.png",0,0,UIZ.GUI_CONTROLS);
		readySprite.setSize(readySprite.width*gameManager.uiScale.x,readySprite.height*gameManager.uiScale.y);
		readySprite.positionFromTopLeft(0.4f,0.3f);
		readySprite.hidden = false;
		 
		
		goSprite = gameManager.mainMenuToolkit.addSprite("Go.png",0,0,UIZ.GUI_CONTROLS);
		goSprite.setSize(goSprite.width*gameManager.uiScale.x,goSprite.height*gameManager.uiScale.y);
		goSprite.positionFromTopLeft(0.4f,0.4f);
		goSprite.hidden = true;
		
		gameManager.StartCoroutine(this.ReadyGoText(1));
		
		
		
		pauseButton.touchDownSound = gameManager.buttonSound;
		
		isTimeFinished = false;
	}

	
	/// <summary>
	/// The countdown freezes while isTimeFinished is set, but the score and slice labels refresh
	/// every time Update runs.
	/// </summary>
	public override void Update()
	{
		
		if(!isTimeFinished)
			Timer();
			
		scoreText2.text = gameManager.Score.ToString();
		sliceCowboy2.text = gameManager.CowboySlice.ToString();
		
	}

	
	public override void FixedUpdate()
	{
		
	}
	
	
	public override void SlowUpdate()
	{
		
	}

	
	public override void OnGUI()
	{
		
	}

	
	/// <summary>
	/// Stops every coroutine on the manager first, not only this state's, so pending Spawn,
	/// Ready/Go or time-up steps cannot run against the objects destroyed below. It then destroys
	/// the UI, the player and the wall objects Init created and drops the text manager.
	/// </summary>
	public override void Exit()
	{
		gameManager.StopAllCoroutines();
		DestroyPauseScreen();
		
		
		
		pushButtonLeft.destroy();
		pushButtonRight.destroy();
		
		
		UnityEngine.Object.Destroy(player);
		UnityEngine.Object.Destroy(spawner );
		UnityEngine.Object.Destroy(backwall );

		scoreText2.destroy();
		scoreText.destroy();
		timeText.destroy();
		GameOverText.destroy();
		
		pipe1.destroy();
		
		pipe2.destroy();
		
		sliceCowboy1.destroy();
		sliceCowboy2.destroy();
		
		cowboyHead.destroy();
		
		readySprite.destroy();
		goSprite.destroy();
		
		textManager = null;
		
	}
}
