/*
 * Builds and tears down the options screen as a GameState: Init adds a background, logo, wooden
 * rod sprites and buttons to gameManager.mainMenuToolkit, sizes each by gameManager.uiScale and
 * places it with positionFromTopLeft, and Exit destroys them when the state is left. The sound-on
 * and sound-off buttons sit at the same spot, and so do the two music buttons. SetSoundButton and
 * SetMusicButton hide one button of each pair so that only one of them shows. Tapping a sound or
 * music button switches it through gameManager and then refreshes its pair. Help opens the help
 * screen, Back returns to the main menu, and the per-frame overrides do nothing.
 */
using UnityEngine;

public class OptionPause : GameState
{
	UIButton backButton;
	UIButton soundButton;
	UIButton soundoffButton;
	UIButton musicButton;
	UIButton musicoffButton;
	UIButton helpButton;

	UISprite backgroundSprite;
	UISprite logoSprite;
	UISprite ButtonBackSprite;
	UISprite ButtonBackSpriteRodleft;
	UISprite ButtonBackSpriteRodRight;
	/// <summary>
	/// Keeps the GameManager so that Init, the button handlers and the visibility helpers can reach
	/// its toolkit, scale, sound flag and state changes.
	/// </summary>
	public OptionPause (GameManager gameManager)
	{
		this.gameManager = gameManager;
	}
	
	/// <summary>
	/// Shows soundButton when gameManager.Sound is true and soundoffButton otherwise. Both buttons
	/// must already exist, so it runs only after Init has created them.
	/// </summary>
	void SetSoundButton()
	{
		if(gameManager.Sound == true)
		{
			soundButton.hidden = false;
			soundoffButton.hidden = true;
			
		}
		else
		{
			soundButton.hidden = true;
			soundoffButton.hidden = false;
		}
	}
	
	/// <summary>
	/// Shows exactly one of the two music buttons, choosing musicButton when gameManager.MusicState
	/// is 0 (music on).
	/// </summary>
	void SetMusicButton()
	{
		if(gameManager.MusicState == 0)
		{
			musicButton.hidden = false;
			musicoffButton.hidden = true;
		}
		else
		{
			musicButton.hidden = true;
			musicoffButton.hidden = false;
		}
	}
	public override void Init()
	{
		backgroundSprite = gameManager.mainMenuToolkit.addSprite("background.jpg", 0, 0, 5);
		// Stretched to the full screen size instead of being scaled by uiScale, so it always fills
		// the view.
		backgroundSprite.setSize(Screen.width,Screen.height);
		backgroundSprite.positionFromTopLeft(0, 0);
		
	
		
		logoSprite = gameManager.mainMenuToolkit.addSprite("Title3.png", 0, 0);
		logoSprite.setSize(logoSprite.width*gameManager.uiScale.x, logoSprite.height*gameManager.uiScale.y);
		logoSprite.positionFromTopLeft(0.05f, 0.05f);
		
		ButtonBackSprite = gameManager.mainMenuToolkit.addSprite("hozizontalrod.png", 0, 0,0);
		ButtonBackSprite.setSize(ButtonBackSprite.width*gameManager.uiScale.x, ButtonBackSprite.height*gameManager.uiScale.y);
		ButtonBackSprite.positionFromTopLeft(0.1f, 0.5f);
		
		ButtonBackSpriteRodleft = gameManager.mainMenuToolkit.addSprite("woodvertical1.png", 0, 0,4);
		ButtonBackSpriteRodleft.setSize(ButtonBackSpriteRodleft.width*gameManager.uiScale.x, ButtonBackSpriteRodleft.height*gameManager.uiScale.y);
		ButtonBackSpriteRodleft.positionFromTopLeft(0.05f,0.65f);
		
		ButtonBackSpriteRodRight = gameManager.mainMenuToolkit.addSprite("woodvertical1.png", 0, 0,4);
		ButtonBackSpriteRodRight.setSize(ButtonBackSpriteRodRight.width*gameManager.uiScale.x, ButtonBackSpriteRodRight.height*gameManager.uiScale.y);
		ButtonBackSpriteRodRight.positionFromTopLeft(0.05f,0.74f);
		
		backButton = UIButton.create (this.gameManager.mainMenuToolkit, "Back.png","Back.png", 0, 0,4);
		backButton.setSize ((backButton.width*gameManager.uiScale.x), (backButton.height*gameManager.uiScale.y) );
		backButton.positionFromTopLeft(0.7f, 0.66f);
		backButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
		backButton.touchDownSound = gameManager.buttonSound;
		
		backButton.onTouchUpInside += (sender) => {
			gameManager.ChangeState (GameManager.State.MainMenu);
		};
		
		
		soundButton = UIButton.create (this.gameManager.mainMenuToolkit, "SoundOn.png","SoundOn.png", 0, 0);
		soundButton.setSize (soundButton.width*gameManager.uiScale.x, soundButton.height*gameManager.uiScale.y);
		soundButton.positionFromTopLeft(0.15f,0.63f);
		soundButton.touchDownSound = gameManager.buttonSound;
		
		// Tapping the visible on button turns sound off, and SetSoundButton then swaps in the off
		// button at the same position.
		soundButton.onTouchUpInside += (sender) => {
			gameManager.SoundOnOff(false);
			SetSoundButton();
		};
		
		soundoffButton = UIButton.create (this.gameManager.mainMenuToolkit, "SoundOff.png","SoundOff.png", 0, 0);
		soundoffButton.setSize (soundoffButton.width*gameManager.uiScale.x, soundoffButton.height*gameManager.uiScale.y);
		soundoffButton.positionFromTopLeft(0.15f,0.63f);
		
		// The reverse of the handler above: sound goes back on and the on button reappears.
		soundoffButton.onTouchUpInside += (sender) => {
			gameManager.SoundOnOff(true);
			SetSoundButton();
		};
		
		
		musicButton = UIButton.create (this.gameManager.mainMenuToolkit, "MusicOn.png","MusicOn.png", 0, 0,2);
		musicButton.setSize (musicButton.width*gameManager.uiScale.x, musicButton.height*gameManager.uiScale.y);
		musicButton.positionFromTopLeft(0.32f,0.65f);
		
		musicButton.onTouchUpInside += (sender) => {
			gameManager.MusicOnOff(false);
			SetMusicButton();
		};
		
		musicoffButton = UIButton.create (this.gameManager.mainMenuToolkit, "MusicOff.png","MusicOff.png", 0, 0,2);
		musicoffButton.setSize (musicoffButton.width*gameManager.uiScale.x, musicoffButton.height*gameManager.uiScale.y);
		musicoffButton.positionFromTopLeft(0.32f,0.65f);
		
		musicoffButton.onTouchUpInside += (sender) => {
			gameManager.MusicOnOff(true);
			SetMusicButton();
		};
		
		// Called only after all four toggle buttons exist, because each helper sets hidden on both
		// buttons of its pair.
		SetSoundButton();
		SetMusicButton();
		
		helpButton = UIButton.create (this.gameManager.mainMenuToolkit, "Help.png","Help.png", 0, 0,3);
		helpButton.setSize (helpButton.width*gameManager.uiScale.x, helpButton.height*gameManager.uiScale.y);
		helpButton.positionFromTopLeft(0.5f,0.65f);
		helpButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
		helpButton.touchDownSound = gameManager.buttonSound;
		helpButton.onTouchUpInside += (sender) => {
			gameManager.ChangeState (GameManager.State.Help);
		};
	}
	
	public override void Update ()
	{
		
	}
	
	public override void FixedUpdate ()
	{
	}
	
	public override void SlowUpdate ()
	{

	}
	
	public override void OnGUI ()
	{
	}
	
	/// <summary>
	/// Destroys the background, the logo, the rod sprites and every button created in Init.
	/// </summary>
	public override void Exit ()
	{
		backgroundSprite.destroy();
		logoSprite.destroy();
		ButtonBackSprite.destroy();
		backButton.destroy();
		soundButton.destroy();
		soundoffButton.destroy();
		helpButton.destroy();
		musicoffButton.destroy();
		musicButton.destroy();
		ButtonBackSpriteRodleft.destroy();
		ButtonBackSpriteRodRight.destroy();
	}
	
}
