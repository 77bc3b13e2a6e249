/*
 * Presents the game-mode choice with the same background, logo and rod layout as the main menu,
 * built on gameManager.mainMenuToolkit and scaled by gameManager.uiScale. The arcade and classic
 * buttons store the chosen mode in gameManager.CurrentMode and then move to the Difficulty state.
 * The back button returns to MainMenu, and the Heyzap button checks in. Exit destroys all nine
 * sprites and buttons that Init created.
 */
using UnityEngine;

public class ModeSelection : GameState
{
	private UIButton arcadeButton;
	private UIButton classicButton;
	private UIButton backButton;
	private UIButton hayZapButton;
	private UISprite backgroundSprite;
	private UISprite logoSprite;
	private UISprite ButtonBackSprite;
	private UISprite ButtonBackSpriteRodleft;
	private UISprite ButtonBackSpriteRodRight;
	
	
	public ModeSelection( GameManager gameManager )
	{
		this.gameManager = gameManager;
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
		
		arcadeButton = UIButton.create( gameManager.mainMenuToolkit, "ArcadeMode.png", "ArcadeMode.png", 0, 0 );
		arcadeButton.setSize( arcadeButton.width * gameManager.uiScale.x, arcadeButton.height * gameManager.uiScale.y );
		// Same slot as the main menu's play button (15% down, 63% in), so the first choice appears
		// where the player just tapped.
		arcadeButton.positionFromTopLeft( 0.15f, 0.63f );
		arcadeButton.touchDownSound = gameManager.buttonSound;
		arcadeButton.onTouchUpInside += delegate( UIButton sender ) 
		{
			// The mode is assigned before ChangeState, so it is already set when the Difficulty
			// state is entered.
			gameManager.CurrentMode = GameManager.GameModes.Arcades;
			gameManager.ChangeState( GameManager.State.Difficulty );
		};
		
		classicButton = UIButton.create( gameManager.mainMenuToolkit, "ClassicMode.png", "ClassicMode.png", 0, 0,2 );
		classicButton.setSize( classicButton.width * gameManager.uiScale.x, classicButton.height * gameManager.uiScale.y );
		classicButton.positionFromTopLeft( 0.32f, 0.65f );
		classicButton.touchDownSound = gameManager.buttonSound;
		classicButton.onTouchUpInside += delegate( UIButton sender ) 
		{
			gameManager.CurrentMode = GameManager.GameModes.Classic;
			gameManager.ChangeState( GameManager.State.Difficulty );
		};
		
		backButton = UIButton.create( gameManager.mainMenuToolkit, "Back.png", "Back.png", 0, 0 ,4);
		backButton.setSize( backButton.width * gameManager.uiScale.x, backButton.height * gameManager.uiScale.y );
		backButton.positionFromTopLeft( 0.5f, 0.66f );
		// Widens the touch area by 30 on every edge while the button is held, so a finger that
		// drifts slightly still triggers the release.
		backButton.highlightedTouchOffsets = new UIEdgeOffsets( 30 );
		backButton.touchDownSound = gameManager.buttonSound;
		backButton.onTouchUpInside += delegate( UIButton sender )
		{
			// Returns to the main menu state, which rebuilds its own background and logo in its
			// Init.
			gameManager.ChangeState( GameManager.State.MainMenu );
		};
		hayZapButton = UIButton.create( gameManager.mainMenuToolkit, "heyzap_button.png", "heyzap_button.png",0,0 ,3);
	    hayZapButton.setSize( hayZapButton.width * gameManager.uiScale.x, hayZapButton.height * gameManager.uiScale.y );
      // Placed on the same row as the back button (50% down) but at 40% of the width instead of
      // 66%.
      hayZapButton.positionFromTopLeft( 0.5f, 0.4f );
		hayZapButton.touchDownSound = gameManager.buttonSound;
		hayZapButton.onTouchUpInside += delegate( UIButton sender )
		{
			HeyzapLib.checkin();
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
	/// Only destroys objects: this state records no animations, so there is nothing to stop first.
	/// Each field is used without a null check, so Exit relies on Init having run.
	/// </summary>
	public override void Exit()
	{
		backgroundSprite.destroy();
		arcadeButton.destroy();
		classicButton.destroy();
		backButton.destroy();
		logoSprite.destroy();
		ButtonBackSprite.destroy();
		hayZapButton.destroy();
		ButtonBackSpriteRodleft.destroy();
		ButtonBackSpriteRodRight.destroy();
	}
	#endregion
}
