/*
 * Builds the settings screen on gameManager.mainMenuToolkit with the shared background, logo and
 * rod layout. Sound and music each have an on button and an off button stacked at the same spot.
 * SetSoundButton and SetMusicButton show one of each pair based on gameManager.Sound and
 * gameManager.MusicState. A tap calls SoundOnOff or MusicOnOff and then re-syncs the visible
 * button. The back button leads to MainMenu, the help button leads to Help, and Exit destroys all
 * eleven objects.
 */
using UnityEngine;

public class Option : GameState
{
	private UIButton backButton;
	private UIButton soundButton;
	private UIButton soundoffButton;
	private UIButton musicButton;
	private UIButton musicoffButton;
	private UIButton helpButton;
	private UISprite backgroundSprite;
	private UISprite logoSprite;
	private UISprite ButtonBackSprite;
	private UISprite ButtonBackSpriteRodleft;
	private UISprite ButtonBackSpriteRodRight;
	
	public Option( GameManager gameManager )
	{
		this.gameManager = gameManager;
	}
	
	/// <summary>
	/// Reads gameManager.Sound and shows the button matching the current state: true shows
	/// soundButton and hides soundoffButton, false does the reverse. Both buttons must already
	/// exist, or the hidden assignments throw.
	/// </summary>
	private void SetSoundButton()
	{
		if( gameManager.Sound )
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
	/// Only a MusicState of exactly 0 shows the music-on button; any other value, including
	/// negatives, shows the music-off button.
	/// </summary>
	private void SetMusicButton()
	{
		if( gameManager.MusicState == 0 )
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
	
	#region IMPLEMENTED ABSTRACT/VIRTUAL METHODS
	public override void Init()
	{
		backgroundSprite = gameManager.mainMenuToolkit.addSprite("background.jpg", 0, 0, 5);
		backgroundSprite.setSize(Screen.width, Screen.height); 
		backgroundSprite.positionFromTopLeft(0, 0);
		
		logoSprite = gameManager.mainMenuToolkit.addSprite("Title3.png", 0, 0 );
		logoSprite.setSize( logoSprite.width * gameManager.uiScale.x, logoSprite.height * gameManager.uiScale.y );
		logoSprite.positionFromTopLeft( 0.05f, 0.05f );
		
		ButtonBackSprite = gameManager.mainMenuToolkit.addSprite("hozizontalrod.png", 0, 0,0 );
		ButtonBackSprite.setSize( ButtonBackSprite.width * gameManager.uiScale.x, ButtonBackSprite.height * gameManager.uiScale.y );
		ButtonBackSprite.positionFromTopLeft( 0.1f, 0.5f );
		
		ButtonBackSpriteRodleft = gameManager.mainMenuToolkit.addSprite("woodvertical1.png", 0, 0, 4 );
		ButtonBackSpriteRodleft.setSize( ButtonBackSpriteRodleft.width * gameManager.uiScale.x, ButtonBackSpriteRodleft.height * gameManager.uiScale.y );
		ButtonBackSpriteRodleft.positionFromTopLeft( 0.05f, 0.65f );
		
		ButtonBackSpriteRodRight = gameManager.mainMenuToolkit.addSprite("woodvertical1.png", 0, 0, 4 );
		ButtonBackSpriteRodRight.setSize( ButtonBackSpriteRodRight.width * gameManager.uiScale.x, ButtonBackSpriteRodRight.height * gameManager.uiScale.y );
		ButtonBackSpriteRodRight.positionFromTopLeft( 0.05f, 0.74f );
		
		backButton = UIButton.create( gameManager.mainMenuToolkit, "Back.png", "Back.png", 0, 0 ,4);
		backButton.setSize( backButton.width * gameManager.uiScale.x, backButton.height * gameManager.uiScale.y );
		backButton.positionFromTopLeft( 0.7f, 0.66f );
		backButton.highlightedTouchOffsets = new UIEdgeOffsets( 30 );
		backButton.touchDownSound = gameManager.buttonSound;
		backButton.onTouchUpInside += delegate( UIButton sender )
		{
			gameManager.ChangeState( GameManager.State.MainMenu );
		};
		
		soundButton = UIButton.create( gameManager.mainMenuToolkit, "SoundOn.png", "SoundOn.png", 0, 0 );
		soundButton.setSize( soundButton.width * gameManager.uiScale.x, soundButton.height * gameManager.uiScale.y );
		soundButton.positionFromTopLeft( 0.15f, 0.63f );
		soundButton.touchDownSound = gameManager.buttonSound;
		soundButton.onTouchUpInside += delegate( UIButton sender ) 
		{
			// The visibility is then reread from gameManager rather than flipped locally, so the
			// shown button always reflects what SoundOnOff stored.
			gameManager.SoundOnOff( false );
			SetSoundButton();
		};
		
		soundoffButton = UIButton.create( gameManager.mainMenuToolkit, "SoundOff.png", "SoundOff.png", 0, 0 );
		soundoffButton.setSize( soundoffButton.width * gameManager.uiScale.x, soundoffButton.height * gameManager.uiScale.y );
		// Placed exactly where soundButton is (15% down, 63% in), so hiding one and showing the
		// other swaps them in place.
		soundoffButton.positionFromTopLeft( 0.15f,0.63f );
		
		soundoffButton.onTouchUpInside += delegate( UIButton sender ) 
		{
			gameManager.SoundOnOff( true );
			SetSoundButton();
		};
		
		
		musicButton = UIButton.create( gameManager.mainMenuToolkit, "MusicOn.png", "MusicOn.png", 0, 0,2 );
		musicButton.setSize( musicButton.width * gameManager.uiScale.x, musicButton.height * gameManager.uiScale.y );
		musicButton.positionFromTopLeft(0.32f, 0.65f);
		musicButton.touchDownSound = gameManager.buttonSound;
		musicButton.onTouchUpInside += delegate( UIButton sender ) 
		{
			gameManager.MusicOnOff( false );
			SetMusicButton();
		};
		
		musicoffButton = UIButton.create( gameManager.mainMenuToolkit, "MusicOff.png", "MusicOff.png", 0,0 ,2);
		musicoffButton.setSize( musicoffButton.width * gameManager.uiScale.x, musicoffButton.height * gameManager.uiScale.y );
		// Shares musicButton's position so the music pair also swaps in place.
		musicoffButton.positionFromTopLeft( 0.32f, 0.65f );
		musicoffButton.touchDownSound = gameManager.buttonSound;
		musicoffButton.onTouchUpInside += delegate( UIButton sender )
		{
			// Tapping the off button turns music back on, and SetMusicButton then reads MusicState
			// to choose which button stays visible.
			gameManager.MusicOnOff( true );
			SetMusicButton();
		};
		
		
		
		// Initial visibility is applied only after both pairs are created, because SetSoundButton
		// and SetMusicButton dereference all four button fields.
		SetSoundButton();
		SetMusicButton();
		
		// Created after the toggle pairs, in the column slot below them at 50% of the height.
		helpButton = UIButton.create( gameManager.mainMenuToolkit, "Help.png", "Help.png", 0, 0,3 );
		helpButton.setSize( helpButton.width * gameManager.uiScale.x, helpButton.height * gameManager.uiScale.y );
		helpButton.positionFromTopLeft( 0.5f, 0.65f );
		helpButton.highlightedTouchOffsets = new UIEdgeOffsets( 30 );
		helpButton.touchDownSound = gameManager.buttonSound;
		helpButton.onTouchUpInside += delegate( UIButton sender ) 
		{
			gameManager.ChangeState( GameManager.State.Help );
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
	/// All eleven sprites and buttons created in Init are destroyed, including whichever toggle
	/// buttons are hidden. None is null-checked, so Exit must follow Init.
	/// </summary>
	public override void Exit()
	{
		logoSprite.destroy();
		ButtonBackSprite.destroy();
		backgroundSprite.destroy();
		backButton.destroy();
		soundButton.destroy();
		soundoffButton.destroy();
		helpButton.destroy();
		musicoffButton.destroy();
		musicButton.destroy();		
		ButtonBackSpriteRodleft.destroy();
		ButtonBackSpriteRodRight.destroy();	
	}
	#endregion
}
