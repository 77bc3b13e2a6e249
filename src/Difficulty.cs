/*
 * Builds the difficulty menu and turns a tap into the next game state. Init creates a full-screen
 * background, the logo, a wooden bar with two rods, and five buttons through the toolkit held by
 * gameManager, and attaches a touch-up callback to each button. The easy, medium and hard
 * callbacks store the chosen difficulty on gameManager and then switch to Arcade or Classic
 * depending on gameManager.CurrentMode. The back button returns to the mode selection. Exit
 * destroys what Init stored in the fields, so Init must run first.
 */
using UnityEngine;

/// <summary>
/// Contains handles to all 
/// the difficulty menu UI buttons. 
/// Represents the difficulty selection game state. 
/// </summary>
public class Difficulty : GameState
{
	// UI
	UIButton backButton;
	UIButton easyButton;
    UIButton mediumButton; 
    UIButton hardButton;
    UIButton hayZapButton;
	
	UISprite backgroundSprite;
	UISprite logoSprite;
    UISprite ButtonBackSprite;
    UISprite ButtonBackSpriteRodleft;
    UISprite ButtonBackSpriteRodRight;

	/// <param name="gameManager">
	/// A <see cref="GameManager"/>
	/// </param>
	public Difficulty (GameManager gameManager)
	{
		// gameManager is the protected field inherited from GameState, and every toolkit, scale,
		// sound and state call below reads from it.
		this.gameManager = gameManager;
	}
	
	public override void Init ()
	{
		// Background
		backgroundSprite = gameManager.mainMenuToolkit.addSprite ("background.jpg", 0, 0, 5);
		// The background is stretched to the exact screen size rather than scaled by uiScale, so
		// it covers the whole screen at any aspect ratio.
		backgroundSprite.setSize (Screen.width, Screen.height);
		backgroundSprite.positionFromTopLeft (0, 0);
		
		// Create the logo sprite (5% offset from top left)
		logoSprite = gameManager.mainMenuToolkit.addSprite ("Title3.png", 0, 0);
		// Other elements keep their texture size multiplied per axis by uiScale; for example, a
		// 200x100 texture with uiScale (1.5, 1.2) becomes 300x120.
		logoSprite.setSize (logoSprite.width * gameManager.uiScale.x, logoSprite.height * gameManager.uiScale.y);
        logoSprite.positionFromTopLeft(0.05f, 0.05f);
         
         // for making the button holder appear
        ButtonBackSprite = gameManager.mainMenuToolkit.addSprite("hozizontalrod.png", 0, 0,0);
        ButtonBackSprite.setSize(ButtonBackSprite.width * gameManager.uiScale.x, ButtonBackSprite.height * gameManager.uiScale.y);
        // Positions are fractions of the screen measured from the top-left corner, so this bar
        // sits 10% down and halfway across.
        ButtonBackSprite.positionFromTopLeft(0.1f, 0.5f);
		
        // for making left rod appear
        ButtonBackSpriteRodleft = gameManager.mainMenuToolkit.addSprite("woodvertical1.png", 0, 0,4);
        ButtonBackSpriteRodleft.setSize(ButtonBackSpriteRodleft.width * gameManager.uiScale.x, ButtonBackSpriteRodleft.height * gameManager.uiScale.y);
        ButtonBackSpriteRodleft.positionFromTopLeft(0.05f, 0.65f);

        // for making Right rod appear
        ButtonBackSpriteRodRight = gameManager.mainMenuToolkit.addSprite("woodvertical1.png", 0, 0, 4);
        ButtonBackSpriteRodRight.setSize(ButtonBackSpriteRodRight.width * gameManager.uiScale.x, ButtonBackSpriteRodRight.height * gameManager.uiScale.y);
        // The two rods differ only in their left fraction, 0.65 against 0.74, which puts this rod
        // 9% of the screen width to the right of the other.
        ButtonBackSpriteRodRight.positionFromTopLeft(0.05f, 0.74f);

		// Back Button creation code 
		backButton = UIButton.create (gameManager.mainMenuToolkit, "Back.png", "Back.png", 0, 0, 4);
		backButton.setSize (backButton.width * gameManager.uiScale.x, backButton.height * gameManager.uiScale.y);
		backButton.positionFromTopLeft (0.7f, 0.66f);
		// The 30-unit offsets on each edge widen the button's touch bounds while it is
		// highlighted.
		backButton.highlightedTouchOffsets = new UIEdgeOffsets (30);
		backButton.touchDownSound = gameManager.buttonSound;
		// Set the button callback
		backButton.onTouchUpInside += delegate (UIButton sender) {
			// Go back to the mode selection when clicked
			gameManager.ChangeState (GameManager.State.Modes);
		};
		
		// Easy Button creation code 
        easyButton = UIButton.create(gameManager.mainMenuToolkit, "Easy.png", "Easy.png", 0, 0);
        easyButton.setSize(easyButton.width * gameManager.uiScale.x, easyButton.height * gameManager.uiScale.y);
        easyButton.positionFromTopLeft(0.15f, 0.63f);
        easyButton.touchDownSound = gameManager.buttonSound;
        // Set the button callback
        easyButton.onTouchUpInside += delegate(UIButton sender)
        {
            // The difficulty is set before ChangeState, so it is already on gameManager when the
            // switch runs. Any mode other than Arcades leads to Classic; for example, Arcades plus
            // Easy gives Easy then Arcade.
            if (gameManager.CurrentMode == GameManager.GameModes.Arcades)
            {
                gameManager.CurrentGameDifficulties = GameManager.GameDifficulties.Easy;
                gameManager.ChangeState(GameManager.State.Arcade);
            }
            else
            {
                gameManager.CurrentGameDifficulties = GameManager.GameDifficulties.Easy;
                gameManager.ChangeState(GameManager.State.Classic);
            }
        };

        // Medium Button creation code 
        mediumButton = UIButton.create(gameManager.mainMenuToolkit, "Medium.png", "Medium.png", 0, 0, 2);
        mediumButton.setSize(mediumButton.width * gameManager.uiScale.x, mediumButton.height * gameManager.uiScale.y);
        mediumButton.positionFromTopLeft(0.32f, 0.65f);
        mediumButton.touchDownSound = gameManager.buttonSound;
        // Set the button callback
        mediumButton.onTouchUpInside += delegate(UIButton sender)
        {
            if (gameManager.CurrentMode == GameManager.GameModes.Arcades)
            {
                gameManager.CurrentGameDifficulties = GameManager.GameDifficulties.Medium;
                gameManager.ChangeState(GameManager.State.Arcade);
            }
            else
            {
                gameManager.CurrentGameDifficulties = GameManager.GameDifficulties.Medium;
                gameManager.ChangeState(GameManager.State.Classic);
            }
        };

        // Hard Button creation code 
        hardButton = UIButton.create(gameManager.mainMenuToolkit, "Hard.png", "Hard.png", 0, 0, 3);
        hardButton.setSize(hardButton.width * gameManager.uiScale.x, hardButton.height * gameManager.uiScale.y);
        hardButton.positionFromTopLeft(0.50f, 0.65f);
        hardButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
        hardButton.touchDownSound = gameManager.buttonSound;
        // Set the button callback
        hardButton.onTouchUpInside += delegate(UIButton sender)
        {
            if (gameManager.CurrentMode == GameManager.GameModes.Arcades)
            {
                gameManager.CurrentGameDifficulties = GameManager.GameDifficulties.Hard;
                gameManager.ChangeState(GameManager.State.Arcade);
            }
            else
            {
                gameManager.CurrentGameDifficulties = GameManager.GameDifficulties.Hard;
                gameManager.ChangeState(GameManager.State.Classic);
            }
        };

        // This button sits 50% down and 40% across, left of the difficulty column. Its callback
        // only makes the library check-in call and does not change state.
        hayZapButton = UIButton.create(gameManager.mainMenuToolkit, "heyzap_button.png", "heyzap_button.png", 0, 0, 3);
        hayZapButton.setSize(hayZapButton.width * gameManager.uiScale.x, hayZapButton.height * gameManager.uiScale.y);
        hayZapButton.positionFromTopLeft(0.50f, 0.40f);
        hayZapButton.touchDownSound = gameManager.buttonSound;
        // Set the button callback
        hayZapButton.onTouchUpInside += delegate(UIButton sender)
        {
            HeyzapLib.checkin();
        };

	}
	
	/// <summary>
	/// The four update hooks are empty because all interaction runs through the button delegates
	/// registered in Init.
	/// </summary>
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
	/// Each of the ten elements created in Init is destroyed here. Any element added to Init needs
	/// a matching destroy call, or it stays on screen after the state changes.
	/// </summary>
	public override void Exit ()
	{
		// Destroy the buttons when exiting the menu
		logoSprite.destroy ();
		ButtonBackSprite.destroy();
        backgroundSprite.destroy();
		backButton.destroy ();
		easyButton.destroy ();
        hayZapButton.destroy();
        hardButton.destroy();
        mediumButton.destroy();
        ButtonBackSpriteRodleft.destroy();
        ButtonBackSpriteRodRight.destroy();
	}
}
