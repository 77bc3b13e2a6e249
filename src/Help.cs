using UnityEngine;

/// <summary>
/// Contains handles to all 
/// the help screen UI elements. 
/// Represents the help game state. 
/// </summary>
public class Help : GameState
{
	// UI
	UIButton backButton;
	
    UIText textManager;
    UITextInstance helpText;

	UISprite backgroundSprite;
	
	/// <param name="gameManager">
	/// A <see cref="GameManager"/>
	/// </param>
	public Help (GameManager gameManager)
	{
		this.gameManager = gameManager;
	}
	
	public override void Init ()
	{
		
		// Background
		backgroundSprite = gameManager.mainMenuToolkit.addSprite ("background.jpg", 0, 0, 5);
		backgroundSprite.setSize (Screen.width, Screen.height);
		backgroundSprite.positionFromTopLeft (0, 0);

        textManager = new UIText(gameManager.fontToolKit, "englishFont", "englishFont.png");

        helpText = textManager.addTextInstance("Score ", 0, 0, 0.5f * gameManager.uiScale.x, 2);
        helpText.positionFromTopLeft(0.15f, 0);
        helpText.text = "  Howdy Partner !\n  Cowboys are pushing all the fellows around and\n   we ain't leaving them without a fight !\n  There on the way out soon from the tunnel.\n  Make sure to slice them all.\n  Gain as much points as possible to become \n  the number 1 Cowboy Slice Hero !\n  To gain Combo slice more than two cowboys !\n   Good Luck!";


		// Back Button creation code 
		backButton = UIButton.create (gameManager.mainMenuToolkit, "Back.png", "Back.png", 0, 0, 2);
		backButton.setSize (backButton.width * gameManager.uiScale.x, backButton.height * gameManager.uiScale.y);
        backButton.positionFromTopLeft(-0.14f, 0);
		backButton.highlightedTouchOffsets = new UIEdgeOffsets (30);
		backButton.touchDownSound = gameManager.buttonSound;
		// Set the button callback
		backButton.onTouchUpInside += delegate (UIButton sender) {
			// Go back to the options menu when clicked
			gameManager.ChangeState (GameManager.State.Option);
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
	
	public override void Exit ()
	{
        textManager = null;
		// Destroy the buttons when exiting the menu
		backButton.destroy ();
        helpText.destroy();
		backgroundSprite.destroy ();
	}
}
