/*
 * Shows the end-of-round score board and decides whether the round set a new best score. Init
 * starts the music and calls ScoreBoard, which builds the board off to the left and starts
 * BoardAnimateUI to slide it into view. Init then creates empty text instances and starts Rating.
 * GameState has no MonoBehaviour base, so both coroutines run through gameManager.StartCoroutine.
 * Rating fills in the numbers step by step, reveals the replay and menu buttons, and compares
 * gameManager.Score with the stored best for the mode recorded in PreviousState. Exit destroys
 * every sprite, button and text instance created here.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Contains handles to all 
/// the game over UI buttons. 
/// Represents the game over state
/// </summary>
public class GameOver : GameState
{
    // UI
    UISprite boardBackgroundSprite;
    UIButton boardMenuButton;
    UIButton boardReplayButton;
    UIButton hayZapButton;
    UIButton submitScore;
    UISprite boardButtonBackSprite;
    UISprite boardButtonBackSpriteRodleft;
    UISprite boardButtonBackSpriteRodRight;
    UISprite scoreSprite;
    UISprite bestScoreSprite;
    UISprite bonusScoreSprite;
    UISprite spriteNew;



    /// <summary>
    /// textManager builds text from the font toolkit. The five instances below start empty, and
    /// Rating writes into scoreText2, sliceCowboy2 and bestScore.
    /// </summary>
    UIText textManager;
    UITextInstance scoreText;
    UITextInstance scoreText2;
    UITextInstance sliceCowboy1;
    UITextInstance sliceCowboy2;
    UITextInstance bestScore;


	/// <param name="gameManager">
	/// A <see cref="GameManager"/>
	/// </param>
    public GameOver(GameManager gameManager)
    {
        this.gameManager = gameManager;
    }

    /// <summary>
    /// With displaytime 1 from Init, the saved score appears at 1 s, the cowboy slice count at 2 s
    /// and the buttons at 3 s. A new best adds 0.5 s more before the New marker. The displayed
    /// numbers come from scoreSave and cowboySliceSave, but the best-score check uses
    /// gameManager.Score.
    /// </summary>
    IEnumerator Rating(float displaytime)
    {
        yield return new WaitForSeconds(displaytime);
        scoreText2.text = gameManager.scoreSave.ToString();

        yield return new WaitForSeconds(displaytime);
        sliceCowboy2.text = gameManager.cowboySliceSave.ToString();

        yield return new WaitForSeconds(displaytime);
        // The replay and menu buttons were hidden in ScoreBoard and are shown only after both
        // numbers have appeared.
        boardReplayButton.hidden = false;
        boardMenuButton.hidden = false;
        boardButtonBackSprite.hidden = false;
        boardButtonBackSpriteRodleft.hidden = false;
        boardButtonBackSpriteRodleft.hidden = false;

        // Any previous state other than Arcade is treated as Classic for the best-score lookup and
        // save.
        if (gameManager.PreviousState == GameManager.State.Arcade)
        {
            // Only a strictly greater score counts. With a stored best of 100, a Score of 120
            // shows 120, then the New marker, then saves. A Score of 100 only redisplays 100 and
            // saves nothing.
            if (gameManager.Score > gameManager.GetArcadeScore())
            {
                bestScore.text = "" + gameManager.Score.ToString();
                yield return new WaitForSeconds(0.5f);
                spriteNew.hidden = false;
                gameManager.SaveArcadeScore();
            }
            else
            {
                bestScore.text = "" + gameManager.GetArcadeScore().ToString();
            }
        }
        else
        {
            if (gameManager.Score > gameManager.GetClassicScore())
            {
                bestScore.text = "" + gameManager.Score.ToString();
                yield return new WaitForSeconds(0.5f);
                spriteNew.hidden = false;
                gameManager.SaveClassicScore();
            }
            else
            {
                bestScore.text = "" + gameManager.GetClassicScore().ToString();
            }
        }
    }

    /// <summary>
    /// After 0.1 s this tweens the background, bar, rods and both buttons to x = -Screen.width with
    /// the given easing, keeping y and z. It then resets Score to 0 and Lives to 3 without waiting
    /// for the tweens to finish.
    /// </summary>
    IEnumerator BoardAnimateUI2(float seconds, bool isGameOver, Func<float, float> easeEffect)
    {
        yield return new WaitForSeconds(0.1f);
        boardBackgroundSprite.positionTo(seconds, new Vector3(Screen.width * (-1), boardBackgroundSprite.position.y, boardBackgroundSprite.position.z), easeEffect);
        boardButtonBackSprite.positionTo(seconds, new Vector3(Screen.width * (-1), boardButtonBackSprite.position.y, boardButtonBackSprite.position.z), easeEffect);
        boardButtonBackSpriteRodleft.positionTo(seconds, new Vector3(Screen.width * (-1), boardButtonBackSpriteRodleft.position.y, boardButtonBackSpriteRodleft.position.z), easeEffect);
        boardButtonBackSpriteRodRight.positionTo(seconds, new Vector3(Screen.width * (-1), boardButtonBackSpriteRodRight.position.y, boardButtonBackSpriteRodRight.position.z), easeEffect);
        boardMenuButton.positionTo(seconds, new Vector3(Screen.width * (-1), boardMenuButton.position.y, boardMenuButton.position.z), easeEffect);
        boardReplayButton.positionTo(seconds, new Vector3(Screen.width * (-1), boardReplayButton.position.y, boardReplayButton.position.z), easeEffect);
        gameManager.Score = 0;
        gameManager.Lives = 3;
    }

    /// <summary>
    /// Slides the elements to fractions of Screen.width while keeping their y and z. On an
    /// 800-pixel-wide screen, for example, the bar ends at x 216 and the three score labels at 304.
    /// When isGameOver is true, a 0.1 s wait comes first.
    /// </summary>
    IEnumerator BoardAnimateUI(float seconds, bool isGameOver, Func<float, float> easeEffect)
    {
        if (isGameOver)
        {
            yield return new WaitForSeconds(0.1f);
        }

        boardBackgroundSprite.positionTo(seconds, new Vector3(Screen.width * 0, boardBackgroundSprite.position.y, boardBackgroundSprite.position.z), easeEffect);
        boardButtonBackSprite.positionTo(seconds, new Vector3(Screen.width * 0.27f, boardButtonBackSprite.position.y, boardButtonBackSprite.position.z), easeEffect);
        boardButtonBackSpriteRodleft.positionTo(seconds, new Vector3(Screen.width * 0.41f, boardButtonBackSpriteRodleft.position.y, boardButtonBackSpriteRodleft.position.z), easeEffect);
        boardButtonBackSpriteRodRight.positionTo(seconds, new Vector3(Screen.width * 0.5f, boardButtonBackSpriteRodRight.position.y, boardButtonBackSpriteRodRight.position.z), easeEffect);
        boardMenuButton.positionTo(seconds, new Vector3(Screen.width * 0.2f, boardMenuButton.position.y, boardMenuButton.position.z), easeEffect);
        boardReplayButton.positionTo(seconds, new Vector3(Screen.width * 0.58f, boardReplayButton.position.y, boardReplayButton.position.z), easeEffect);
        scoreSprite.positionTo(seconds, new Vector3(Screen.width * 0.38f, scoreSprite.position.y, scoreSprite.position.z), easeEffect);

       
        bonusScoreSprite.positionTo(seconds, new Vector3(Screen.width * 0.38f, bonusScoreSprite.position.y, bonusScoreSprite.position.z), easeEffect);
        bestScoreSprite.positionTo(seconds, new Vector3(Screen.width * 0.38f, bestScoreSprite.position.y, bestScoreSprite.position.z), easeEffect);
    }
    /// <summary>
    /// Each sliding element is placed with a left value of -1 as the start point for
    /// BoardAnimateUI. The vertical fraction set here is final, because the tween keeps y.
    /// </summary>
    void ScoreBoard()
    {
        // Board sprite
        boardBackgroundSprite = gameManager.mainMenuToolkit.addSprite("background.jpg", 0, 0, 6);
        // Like the menu background, the board background is stretched to the screen size instead
        // of scaled by uiScale.
        boardBackgroundSprite.setSize(Screen.width, Screen.height);
        boardBackgroundSprite.positionFromTopLeft(0, -1);

        // a horizontal rod
        boardButtonBackSprite = gameManager.mainMenuToolkit.addSprite("hozizontalrod.png", 0, 0, 0);
        boardButtonBackSprite.setSize(boardButtonBackSprite.width * gameManager.uiScale.x, boardButtonBackSprite.height * gameManager.uiScale.y);
        boardButtonBackSprite.positionFromTopLeft(0.1f, -1);

        // rod left
        boardButtonBackSpriteRodleft = gameManager.mainMenuToolkit.addSprite("woodvertical1.png", 0, 0, 4);
        boardButtonBackSpriteRodleft.setSize(boardButtonBackSpriteRodleft.width * gameManager.uiScale.x, boardButtonBackSpriteRodleft.height * gameManager.uiScale.y);
        boardButtonBackSpriteRodleft.positionFromTopLeft(0.05f, -1);

        // Rod right
        boardButtonBackSpriteRodRight = gameManager.mainMenuToolkit.addSprite("woodvertical1.png", 0, 0, 4);
        boardButtonBackSpriteRodRight.setSize(boardButtonBackSpriteRodRight.width * gameManager.uiScale.x, boardButtonBackSpriteRodRight.height * gameManager.uiScale.y);
        boardButtonBackSpriteRodRight.positionFromTopLeft(0.05f, -1);

        // Score
        scoreSprite = gameManager.mainMenuToolkit.addSprite("Score.png", 0, 0,2);
        scoreSprite.setSize(scoreSprite.width * gameManager.uiScale.x, scoreSprite.height * gameManager.uiScale.y);
        scoreSprite.positionFromTopLeft(0.15f, -1);

        // Bonus Score
        bonusScoreSprite = gameManager.mainMenuToolkit.addSprite("Bonus.png", 0, 0, 3);
        bonusScoreSprite.setSize(bonusScoreSprite.width * gameManager.uiScale.x, bonusScoreSprite.height * gameManager.uiScale.y);
        bonusScoreSprite.positionFromTopLeft(0.4f, -1);

        // Best Score
        bestScoreSprite = gameManager.mainMenuToolkit.addSprite("Best.png", 0, 0, 4);
        bestScoreSprite.setSize(bestScoreSprite.width * gameManager.uiScale.x, bestScoreSprite.height * gameManager.uiScale.y);
        bestScoreSprite.positionFromTopLeft(0.67f, -1);

        // Putting the "New" sprite
        spriteNew = gameManager.mainMenuToolkit.addSprite("New3.png", 0, 0, 0);
        spriteNew.setSize(spriteNew.width * gameManager.uiScale.x, spriteNew.height * gameManager.uiScale.y);
        // spriteNew, hayZapButton and submitScore are placed at their final spots directly and are
        // not moved by either slide.
        spriteNew.positionFromTopLeft(0.79f, 0.26f);
        // It stays hidden unless Rating finds a score above the stored best.
        spriteNew.hidden = true;

        // Replay Button creation code 
        boardReplayButton = UIButton.create(gameManager.mainMenuToolkit, "ReplayNew.png", "ReplayNew.png", 0, 0);
        boardReplayButton.setSize(boardReplayButton.width * gameManager.uiScale.x, boardReplayButton.height * gameManager.uiScale.y);
        boardReplayButton.positionFromTopLeft(0.18f, -1);
        boardReplayButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
        boardReplayButton.touchDownSound = gameManager.buttonSound;
        // Set the button callback
        boardReplayButton.onTouchUpInside += delegate (UIButton sender)
        {            
            // A full-screen ad is requested first. Then the mode recorded in PreviousState is
            // restarted, and anything other than Arcade restarts Classic.
            gameManager.advertisements.DisplayFullScreenAds();
            if (gameManager.PreviousState == GameManager.State.Arcade)
            {
                gameManager.ChangeState(GameManager.State.Arcade);
            }
            else
            {
                gameManager.ChangeState(GameManager.State.Classic);
            }
        };

        // It stays hidden until Rating's third step.
        boardReplayButton.hidden = true;


        // Menu Button creation code 
        boardMenuButton = UIButton.create(gameManager.mainMenuToolkit, "MenuNew.png", "MenuNew.png", 0, 0, 3);
        boardMenuButton.setSize(boardMenuButton.width * gameManager.uiScale.x, boardMenuButton.height * gameManager.uiScale.y);
        boardMenuButton.positionFromTopLeft(0.18f, -1);
        boardMenuButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
        boardMenuButton.touchDownSound = gameManager.buttonSound;
        // Set the button callback
        boardMenuButton.onTouchUpInside += delegate (UIButton sender)
        {
            // Go back to the main menu when clicked
            gameManager.ChangeState(GameManager.State.MainMenu);
        };


        // Hey Zap button code

        hayZapButton = UIButton.create(gameManager.mainMenuToolkit, "heyzap_button.png", "heyzap_button.png", 0, 0, 3);
        hayZapButton.setSize(hayZapButton.width * gameManager.uiScale.x, hayZapButton.height * gameManager.uiScale.y);
        hayZapButton.positionFromTopLeft(0.79f, 0.6f);
        hayZapButton.touchDownSound = gameManager.buttonSound;
        // Set the button callback
        hayZapButton.onTouchUpInside += delegate(UIButton sender)
        {
            HeyzapLib.checkin();
        };


        submitScore = UIButton.create(gameManager.mainMenuToolkit, "submit1.png", "submit1.png", 0, 0, 3);
        submitScore.setSize(submitScore.width * gameManager.uiScale.x, submitScore.height * gameManager.uiScale.y);
        submitScore.positionFromTopLeft(0.05f, 0.05f);
        submitScore.touchDownSound = gameManager.buttonSound;
        // Set the button callback
        submitScore.onTouchUpInside += delegate (UIButton sender)
        {
            // This submits the stored best for the mode, not this round's Score. The second flag
            // is true only when the previous state was Arcade.
            if (gameManager.PreviousState == GameManager.State.Arcade)
            {
                gameManager.SwarmInit (false, true ,gameManager.GetArcadeScore());
            }
             else
            {
                gameManager.SwarmInit (false,false,gameManager.GetClassicScore());
            }

                       
        };
        boardMenuButton.hidden = true;
        
        // It is started only after every element it tweens exists, using 0.2 s, a delay, and
        // quintic ease-in.
        gameManager.StartCoroutine(BoardAnimateUI(0.2f, true, Easing.Quintic.easeIn));
    }

    public override void Init()
    {
        gameManager.PlayBGMusic();
        // ScoreBoard must run before Rating starts, because Rating writes to buttons and sprites
        // that ScoreBoard creates.
        ScoreBoard();

        textManager = new UIText(gameManager.fontToolKit, "englishFont" , "englishFont.png");

        // Text scale follows uiScale.x only, so labels grow with screen width; the numbers at 0.8
        // are larger than this label at 0.5.
        scoreText = textManager.addTextInstance("", 0, 0, 0.5f * gameManager.uiScale.x, 2);
        scoreText.positionFromTopLeft(0.2f, 0.1f);
        scoreText2 = textManager.addTextInstance("", 0, 0, 0.8f * gameManager.uiScale.x, 2);
        scoreText2.positionFromTopLeft(0.32f, 0.4f);

        sliceCowboy1 = textManager.addTextInstance("", 0, 0, 1f * gameManager.uiScale.x, 2);
        sliceCowboy1.positionFromTopLeft(0.4f, 0.05f);

        sliceCowboy2 = textManager.addTextInstance("", 0, 0, 0.8f * gameManager.uiScale.x, 2);
        sliceCowboy2.positionFromTopLeft(0.56f, 0.4f);

        bestScore = textManager.addTextInstance("", 0, 0, 0.8f * gameManager.uiScale.x, 2);
        bestScore.positionFromTopLeft(0.83f, 0.4f);

        // Passing 1 spaces Rating's three steps one second apart.
        gameManager.StartCoroutine(Rating(1));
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
    /// All seventeen elements created in ScoreBoard and Init are destroyed here, with no null
    /// checks, so Exit relies on Init having run.
    /// </summary>
    public override void Exit()
    {
        // Destroy the buttons when exiting the menu
        // Destruction code 
        boardBackgroundSprite.destroy();
        boardMenuButton.destroy();
        boardReplayButton.destroy();
        boardButtonBackSprite.destroy();
        boardButtonBackSpriteRodleft.destroy();
        boardButtonBackSpriteRodRight.destroy();
        sliceCowboy1.destroy();
        sliceCowboy2.destroy();
        scoreText.destroy();
        scoreText2.destroy();
        scoreSprite.destroy();
        bonusScoreSprite.destroy();
        bestScoreSprite.destroy();
        bestScore.destroy();
        spriteNew.destroy();
        hayZapButton.destroy();
        submitScore.destroy();
    }
}
