/*
 * Builds the title menu: banner ads and background music start, then a background, logo, three
 * wooden rod sprites and six buttons are added to gameManager.mainMenuToolkit. Each element is
 * scaled by gameManager.uiScale and placed by screen fraction. The button handlers switch to the
 * Modes or Option state, open the ad link, check in through HeyzapLib, call SwarmInit, or quit the
 * application. Exit stops coroutines and any recorded animations, then destroys every object Init
 * created.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenu : GameState
{
	private UIButton playButton;
	private UIButton exitButton;
	private UIButton helpButton;
	private UIButton settingButton;
	private UIButton hayZapButton;
	private UIButton moregamesButton;
	private UIButton leaderboardButton;
	private UISprite backgroundSprite;
	private UISprite logoSprite;
	private UISprite ButtonBackSprite;
	private UISprite ButtonBackSpriteRodleft;
	private UISprite ButtonBackSpriteRodRight;
	public Vector2 uiScale;
	
	// Remember animations so that they can be stopped when the state is exited
	List<UIAnimation> buttonAnimations = new List<UIAnimation>();
	
	public MainMenu( GameManager gameManager )
	{
		this.gameManager = gameManager;
	}
	
	
	#region IMPLEMENTED ABSTRACT/VIRTUAL METHODS
	public override void Init()
	{
		gameManager.advertisements.ShowBannerAds();

		
		// Play the main menu bg music
			gameManager.PlayBGMusic();
		
		backgroundSprite = gameManager.mainMenuToolkit.addSprite("background.jpg", 0, 0, 5);
		backgroundSprite.setSize(Screen.width, Screen.height); 
		backgroundSprite.positionFromTopLeft(0, 0);
		
		logoSprite = gameManager.mainMenuToolkit.addSprite("Title3.png", 0, 0 );
		// The sprite's native pixel size is multiplied per axis by uiScale, so the art follows the
		// screen; a 400×100 image with uiScale (1.5, 1.5) becomes 600×150.
		logoSprite.setSize( logoSprite.width * gameManager.uiScale.x, logoSprite.height * gameManager.uiScale.y );
		// positionFromTopLeft takes the fraction of screen height from the top first and the
		// fraction of screen width from the left second, so the logo sits 5% down and 5% in.
		logoSprite.positionFromTopLeft( 0.05f, 0.05f );
		
		ButtonBackSprite = gameManager.mainMenuToolkit.addSprite("hozizontalrod.png", 0, 0,0 );
		ButtonBackSprite.setSize( ButtonBackSprite.width * gameManager.uiScale.x, ButtonBackSprite.height * gameManager.uiScale.y );
		ButtonBackSprite.positionFromTopLeft( 0.1f, 0.5f );
		
		// The left and right rods use the same image at the same height, at 65% and 74% of the
		// width, framing the button column that starts around 63–66% from the left.
		ButtonBackSpriteRodleft = gameManager.mainMenuToolkit.addSprite("woodvertical1.png", 0, 0, 4 );
		ButtonBackSpriteRodleft.setSize( ButtonBackSpriteRodleft.width * gameManager.uiScale.x, ButtonBackSpriteRodleft.height * gameManager.uiScale.y );
		ButtonBackSpriteRodleft.positionFromTopLeft( 0.05f, 0.65f );
		
		ButtonBackSpriteRodRight = gameManager.mainMenuToolkit.addSprite("woodvertical1.png", 0, 0, 4 );
		ButtonBackSpriteRodRight.setSize( ButtonBackSpriteRodRight.width * gameManager.uiScale.x, ButtonBackSpriteRodRight.height * gameManager.uiScale.y );
		ButtonBackSpriteRodRight.positionFromTopLeft( 0.05f, 0.74f );
		
		// The same image is given for the normal and highlighted states, so pressing gives no
		// visual change; feedback comes from touchDownSound.
		playButton = UIButton.create( gameManager.mainMenuToolkit, "NewGame.png", "NewGame.png", 0, 0 );
		playButton.setSize( playButton.width * gameManager.uiScale.x, playButton.height * gameManager.uiScale.y );
		playButton.positionFromTopLeft( 0.15f, 0.63f );
		playButton.touchDownSound = gameManager.buttonSound;
		// onTouchUpInside fires when a touch is released over the button, so dragging off before
		// lifting cancels the state change.
		playButton.onTouchUpInside += delegate( UIButton sender ) 
		{
			gameManager.ChangeState( GameManager.State.Modes );
		};
		
		settingButton = UIButton.create( gameManager.mainMenuToolkit, "Option.png", "Option.png", 0, 0,2 );
		settingButton.setSize( settingButton.width * gameManager.uiScale.x, settingButton.height * gameManager.uiScale.y );
		settingButton.positionFromTopLeft( 0.32f, 0.65f );
		settingButton.touchDownSound = gameManager.buttonSound;
		settingButton.onTouchUpInside += delegate( UIButton sender ) 
		{
			gameManager.ChangeState( GameManager.State.Option );
		};
		
		moregamesButton = UIButton.create( gameManager.mainMenuToolkit, "MoreGames.png", "MoreGames.png",0,0 ,3);
		moregamesButton.setSize( moregamesButton.width * gameManager.uiScale.x, moregamesButton.height * gameManager.uiScale.y );
	    moregamesButton.positionFromTopLeft( 0.5f, 0.65f );
		      moregamesButton.touchDownSound = gameManager.buttonSound;
		      moregamesButton.onTouchUpInside += delegate( UIButton sender )
		      {
		      	gameManager.advertisements.OpenAdLink();
		      };

		
		
		hayZapButton = UIButton.create( gameManager.mainMenuToolkit, "heyzap_button.png", "heyzap_button.png",0,0 ,3);
	    hayZapButton.setSize( hayZapButton.width * gameManager.uiScale.x, hayZapButton.height * gameManager.uiScale.y );
      // The Heyzap button shares the 50% row with the more-games button but sits further left, at
      // 40% of the width.
      hayZapButton.positionFromTopLeft( 0.5f, 0.4f );
		hayZapButton.touchDownSound = gameManager.buttonSound;
		hayZapButton.onTouchUpInside += delegate( UIButton sender )
		{
			HeyzapLib.checkin();
		};

		leaderboardButton = UIButton.create( gameManager.mainMenuToolkit, "leaderboardbtn.png", "leaderboardbtn.png" ,0,0 ,3);
		leaderboardButton.setSize( leaderboardButton.width * gameManager.uiScale.x, leaderboardButton.height * gameManager.uiScale.y );
		leaderboardButton.positionFromTopLeft( 0.85f, 0.85f );
		leaderboardButton.touchDownSound = gameManager.buttonSound;
		leaderboardButton.onTouchUpInside += delegate( UIButton sender )
		{
			gameManager.SwarmInit( true, true, 0);
		};
		// Created last, so of the objects Init adds it is the final one, placed lowest in the
		// column at 70% of the height.
		exitButton  = UIButton.create( gameManager.mainMenuToolkit, "Exit.png", "Exit.png", 0, 0, 4 );
		exitButton.setSize( exitButton.width * gameManager.uiScale.x, exitButton.height * gameManager.uiScale.y );
		exitButton.positionFromTopLeft( 0.7f, 0.66f );
		exitButton.touchDownSound = gameManager.buttonSound;
		exitButton.onTouchUpInside += delegate( UIButton sender ) 
		{
			// Application.Quit is ignored when running inside the Unity Editor, so this button
			// only closes a built player.
			Application.Quit();
		};		
	}


	
	public override void Update()
	{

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
	/// Coroutines and animations are halted before any object is destroyed, so nothing animates a
	/// destroyed sprite. Every field is destroyed without a null check, so Exit must only follow a
	/// completed Init.
	/// </summary>
	public override void Exit()
	{
		gameManager.StopAllCoroutines();
		for( int i = 0; i < buttonAnimations.Count; ++i )
		{
			buttonAnimations[i].stop();
		}
		
		buttonAnimations.Clear();
		
		backgroundSprite.destroy();
		logoSprite.destroy();
		playButton.destroy();
		hayZapButton.destroy();
		settingButton.destroy();
		exitButton.destroy();
		ButtonBackSprite.destroy();
		ButtonBackSpriteRodleft.destroy();
		ButtonBackSpriteRodRight.destroy();
		moregamesButton.destroy();
		leaderboardButton.destroy();
	}
	#endregion
}
