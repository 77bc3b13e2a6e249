/*
 * Runs one round of a slicing game as a game state. Init builds the HUD, the off-screen pause
 * panel and two push buttons, loads the Slicer and Wall prefabs, and starts a ready/go countdown.
 * Each push button starts a Spawn coroutine that launches Cowboy and Bomb prefabs with random
 * forces, and CanSpawnLeft/CanSpawnRight allow one running sequence per side. Update watches
 * gameManager.Lives, and once it reaches zero it shows the game-over text, reports success or
 * failure against minScore and schedules the change to the GameOver state. Exit stops the
 * manager's coroutines and destroys the UI and objects Init created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every coroutine here is started on the GameManager rather than on this object, so the manager's
/// StopAllCoroutines in Exit also ends pending spawns, countdowns and pause animations.
/// </summary>
public class Classic : GameState
{
    public float upForce = 300.0f;
    public float leftRightForce = 200.0f;
    /// <summary>
    /// Holds the Slicer prefab instance created in Init and destroyed in Exit.
    /// </summary>
    public GameObject player;
    public GameObject spawner;
    /// <summary>
    /// Holds the Wall prefab instance; it is renamed "Wall" so that the next Init can find and
    /// remove it before creating a new one.
    /// </summary>
    public GameObject backwall;
    public float maxX = 0.3f;
    public float minX = 0.9f;

    private UIButton resumeButton;                      // resume button
    private UIButton menuButton;                        // menu button
    private UIButton storeButton;                       // store button
    private UIButton pauseButton;                       // pause button
    private UISprite pauseSprite;                       // pause label sprite reference
    private UISprite backgroundSprite;                  // background sprite for buttons
    private UISprite ButtonBackSprite;                  // button back sprite 
    private UISprite ButtonBackSpriteRodleft;            // button back sprite 
    private UISprite ButtonBackSpriteRodRight;            // button back sprite 
    private UIButton pushButtonLeft;
    private UIButton pushButtonRight;
    private UISprite pipe1;
    private UISprite pipe2;
    private UISprite cowboyHead;
    private UISprite readySprite;
    /// <summary>
    /// Stays false until the ready/go countdown finishes; until then the push buttons do nothing
    /// and livesSubtract ignores hits.
    /// </summary>
    private bool isReady;
    private UISprite goSprite;

    private Game10_SpawnFruit buttonSpawner;
    public float spawnTime;
    /// <summary>
    /// Shared slot overwritten by each SpawnFruit call, so it only refers to the most recently
    /// launched Cowboy.
    /// </summary>
    private GameObject go;
    /// <summary>
    /// Picks which scripted spawn sequence Spawn plays; the range of values depends on the
    /// difficulty.
    /// </summary>
    private int randomCallingBombAndFruit;

    private UIText textManager;
    private UITextInstance life1;
    private UITextInstance life2;
    private UITextInstance life3;
    private UITextInstance scoreText;
    private UITextInstance scoreText2;
    private UITextInstance timeText;
    private UITextInstance GameOverText;
    private UITextInstance sliceCowboy1;
    private UITextInstance sliceCowboy2;

    private UISprite boardBackgroundSprite;
    private UIButton boardMenuButton;
    private UIButton boardReplayButton;
    private UISprite boardButtonBackSprite;
    private UISprite boardButtonBackSpriteRodleft;
    private UISprite boardButtonBackSpriteRodRight;

    private GameObject go2;
    /// <summary>
    /// Score needed for gameManager.Success when the round ends; it is set from the difficulty in
    /// Init.
    /// </summary>
    private int minScore;
    /// <summary>
    /// Per-side locks: a push button clears its flag when it starts a Spawn sequence, and the
    /// sequence sets it again when it ends.
    /// </summary>
    private bool CanSpawnLeft;
    private bool CanSpawnRight;

    /// <summary>
    /// Only stores the manager; all UI and objects are built later in Init.
    /// </summary>
    public Classic(GameManager gameManager)
    {
        this.gameManager = gameManager;
    }

    /// <summary>
    /// With the 1.0 passed from Init, "Ready" shows for 1 s, then "Go" for 1 s, and play is enabled
    /// 2 s after Init.
    /// </summary>
    private IEnumerator ReadyGoText(float disappearTime)
    {
        yield return new WaitForSeconds(disappearTime);
        readySprite.hidden = true;
        goSprite.hidden = false;
        yield return new WaitForSeconds(disappearTime);
        goSprite.hidden = true;
        isReady = true;

    }

    /// <summary>
    /// Plays one scripted burst from spawnPosition and then unlocks the side that started it. Fruit
    /// direction follows isright and bomb direction follows isleft. The left button passes true for
    /// both and the right button passes false for both, so in both cases everything in a burst is
    /// pushed toward the middle of the screen. If the difficulty matches none of the three
    /// branches, the coroutine ends at once without unlocking the side.
    /// </summary>
    private IEnumerator Spawn(float spawnTime, bool isleft, Vector3 spawnPosition, bool isright)
    {
        if (gameManager.CurrentGameDifficulties == GameManager.GameDifficulties.Easy)
        {
            // Integer Random.Range excludes its upper bound, so Easy picks 1 or 2, Medium 2 or 3
            // and Hard 3 or 4. Medium and Hard therefore share one sequence each with the level
            // below.
            randomCallingBombAndFruit = UnityEngine.Random.Range(1, 3);
            if (randomCallingBombAndFruit == 1)
            {
                // Easy sequence 1 with the 0.2 s spawnTime the buttons pass: wait 0.2, fruit, wait
                // 0.7, bomb, wait 0.7, bomb, so 1 fruit and 2 bombs over 1.6 s before the side
                // unlocks.
                yield return new WaitForSeconds(spawnTime);
                SpawnFruit(isright, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                // The flag is set only after the last spawn, so pressing the same side again
                // during the burst does nothing.
                if (isleft)
                {
                    CanSpawnLeft = true;
                }
                else
                {
                    CanSpawnRight = true;
                }
            }
            else if (randomCallingBombAndFruit == 2)
            {
                // Sequence 2, used by both Easy and Medium: 2 fruits and 3 bombs; with spawnTime
                // 0.2 the waits sum to 0.2+0.2+0.7+0.7+0.7 = 2.5 s.
                yield return new WaitForSeconds(spawnTime);
                SpawnFruit(isright, spawnPosition);
                yield return new WaitForSeconds(spawnTime);
                SpawnFruit(isright, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                if (isleft)
                {
                    CanSpawnLeft = true;
                }
                else
                {
                    CanSpawnRight = true;
                }
            }
        }
        else if (gameManager.CurrentGameDifficulties == GameManager.GameDifficulties.Medium)
        {
            randomCallingBombAndFruit = UnityEngine.Random.Range(2, 4);
            if (randomCallingBombAndFruit == 2)
            {
                // Same sequence 2 as the Easy branch, chosen when Medium rolls 2.
                yield return new WaitForSeconds(spawnTime);
                SpawnFruit(isright, spawnPosition);
                yield return new WaitForSeconds(spawnTime);
                SpawnFruit(isright, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                if (isleft)
                {
                    CanSpawnLeft = true;
                }
                else
                {
                    CanSpawnRight = true;
                }
            }
            else if (randomCallingBombAndFruit == 3)
            {
                // Sequence 3 on Medium: 2 fruits and 6 bombs; with spawnTime 0.2 the waits are
                // 0.7, 0.2, 0.7, 0.2, 0.7, 0.7, 0.7, 0.5, for 4.4 s in total.
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime);
                SpawnFruit(isright, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime);
                SpawnFruit(isright, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft,spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.3f);
                SpawnBomb(isleft, spawnPosition);
                if (isleft)
                {
                    CanSpawnLeft = true;
                }
                else
                {
                    CanSpawnRight = true;
                }
            }
        }
        else if (gameManager.CurrentGameDifficulties == GameManager.GameDifficulties.Hard)
        {
            randomCallingBombAndFruit = UnityEngine.Random.Range(3, 5);
            if (randomCallingBombAndFruit == 3)
            {

                // Hard's version of sequence 3 differs from Medium's: 3 fruits and 3 bombs; with
                // spawnTime 0.2 the waits sum to 0.2+0.2+0.5+0.7+0.5+0.2 = 2.3 s.
                yield return new WaitForSeconds(spawnTime);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime);
                SpawnFruit(isright, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.3f);
                SpawnFruit(isright, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.3f);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime);
                SpawnFruit(isright, spawnPosition);
                if (isleft)
                {
                    CanSpawnLeft = true;
                }
                else
                {
                    CanSpawnRight = true;
                }
            }
            else if (randomCallingBombAndFruit == 4)
            {
                // Sequence 4, only on Hard: 4 fruits and 4 bombs; with spawnTime 0.2 the waits sum
                // to 0.2+0.5+0.2+0.2+0.7+0.2+0.7+0.7 = 3.4 s.
                yield return new WaitForSeconds(spawnTime);
                SpawnFruit(isright, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.3f);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime);
                SpawnFruit(isright, spawnPosition);
                yield return new WaitForSeconds(spawnTime);
                SpawnFruit(isright, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime);
                SpawnFruit(isright, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                yield return new WaitForSeconds(spawnTime + 0.5f);
                SpawnBomb(isleft, spawnPosition);
                if (isleft)
                {
                    CanSpawnLeft = true;
                }
                else
                {
                    CanSpawnRight = true;
                }
            }
        }
    }

    /// pause ui animation method
    IEnumerator AnimateUI(float seconds, bool isPause, Func<float, float> easeEffect)
    {
        // Pausing slides the panel in from its off-screen x; resuming slides it back off and
        // restores the HUD that the pause button hid.
        if (isPause)
        {
            // Each target x is a fraction of Screen.width, so the layout follows the screen size;
            // the panel pieces were built at x fraction -1, left of the screen.
            yield return new WaitForSeconds(0.1f);
            backgroundSprite.positionTo(seconds, new Vector3(Screen.width * 0.0f, backgroundSprite.position.y, backgroundSprite.position.z), easeEffect);
            ButtonBackSprite.positionTo(seconds, new Vector3(Screen.width * 0.5f, ButtonBackSprite.position.y, ButtonBackSprite.position.z), easeEffect);
            ButtonBackSpriteRodleft.positionTo(seconds, new Vector3(Screen.width * 0.65f, ButtonBackSpriteRodleft.position.y, ButtonBackSpriteRodleft.position.z), easeEffect);
            ButtonBackSpriteRodRight.positionTo(seconds, new Vector3(Screen.width * 0.74f, ButtonBackSpriteRodRight.position.y, ButtonBackSpriteRodRight.position.z), easeEffect);

            pauseSprite.positionTo(seconds, new Vector3(Screen.width * 0.05f, pauseSprite.position.y, pauseSprite.position.z), easeEffect);
            resumeButton.positionTo(seconds, new Vector3(Screen.width * 0.63f, resumeButton.position.y, resumeButton.position.z), easeEffect);
            menuButton.positionTo(seconds, new Vector3(Screen.width * 0.65f, menuButton.position.y, menuButton.position.z), easeEffect);
            yield return new WaitForSeconds(0.2f);
            // The pause flag is flipped only after 0.3 s, when the 0.2 s slide has been started
            // and has had time to run; banner ads appear with the pause.
            gameManager.FlipPause();
            gameManager.advertisements.ShowBannerAds();
        }
        else
        {
            // On resume, ads are hidden and the pause is lifted before the panel slides out, which
            // is the reverse order of pausing.
            gameManager.advertisements.HideAds();
            gameManager.FlipPause();
            yield return new WaitForSeconds(0.1f);
            // Moving to -Screen.width puts each piece back at the off-screen spot it was built at,
            // ready for the next pause.
            backgroundSprite.positionTo(seconds, new Vector3(Screen.width * -1.0f, backgroundSprite.position.y, backgroundSprite.position.z), easeEffect);
            ButtonBackSprite.positionTo(seconds, new Vector3(Screen.width * -1.0f, ButtonBackSprite.position.y, ButtonBackSprite.position.z), easeEffect);

            ButtonBackSpriteRodleft.positionTo(seconds, new Vector3(Screen.width * -1.0f, ButtonBackSpriteRodleft.position.y, ButtonBackSpriteRodleft.position.z), easeEffect);
            ButtonBackSpriteRodRight.positionTo(seconds, new Vector3(Screen.width * -1.0f, ButtonBackSpriteRodRight.position.y, ButtonBackSpriteRodRight.position.z), easeEffect);
            pauseSprite.positionTo(seconds, new Vector3(Screen.width * -1.0f, pauseSprite.position.y, pauseSprite.position.z), easeEffect);
            resumeButton.positionTo(seconds, new Vector3(Screen.width * -1.0f, resumeButton.position.y, resumeButton.position.z), easeEffect);
            menuButton.positionTo(seconds, new Vector3(Screen.width * -1.0f, menuButton.position.y, menuButton.position.z), easeEffect);


            pauseButton.hidden = false;
            pushButtonLeft.hidden = false;
            pushButtonRight.hidden = false;
            // Lives icons are restored according to the current count, e.g. Lives 2 shows life1
            // and life2 and keeps life3 hidden; GameOverText is not restored.
            life1.hidden = gameManager.Lives < 1;
            life2.hidden = gameManager.Lives < 2;
            life3.hidden = gameManager.Lives < 3;
            scoreText2.hidden = false;
            scoreText.hidden = false;
            sliceCowboy1.hidden = false;
            sliceCowboy2.hidden = false;
            cowboyHead.hidden = false;
            pipe1.hidden = false;
            pipe2.hidden = false;
        }
    }

    /// <summary>
    /// Builds the pause panel once per round, with every piece placed off-screen at x fraction -1;
    /// AnimateUI moves the pieces in and out instead of creating or destroying them.
    /// </summary>
    private void PauseScreen()
    {
        backgroundSprite = gameManager.mainMenuToolkit.addSprite("background.jpg", 0, 0, UIZ.GUI_FOREGROUND_BACK);     // background for resume button only..
        backgroundSprite.setSize(Screen.width, Screen.height);                                    // background
        backgroundSprite.positionFromTopLeft(0, -1);                                              // background

        ButtonBackSprite = gameManager.mainMenuToolkit.addSprite("hozizontalrod.png", 0, 0, 0);     // background for resume button only..
        // Sprite sizes are scaled by gameManager.uiScale per axis, the same pattern used for all
        // sprites and buttons in this state.
        ButtonBackSprite.setSize(ButtonBackSprite.width * gameManager.uiScale.x, ButtonBackSprite.height * gameManager.uiScale.y);
        ButtonBackSprite.positionFromTopLeft(0.1f, -1);

        ButtonBackSpriteRodleft = gameManager.mainMenuToolkit.addSprite("woodvertical1.png", 0, 0, UIZ.TOP_LAYER);     // background for resume button only..
        ButtonBackSpriteRodleft.setSize(ButtonBackSpriteRodleft.width * gameManager.uiScale.x, ButtonBackSpriteRodleft.height * gameManager.uiScale.y);

        ButtonBackSpriteRodleft.positionFromTopLeft(0.05f, -1);

        ButtonBackSpriteRodRight = gameManager.mainMenuToolkit.addSprite("woodvertical1.png", 0, 0, UIZ.TOP_LAYER);     // background for resume button only..
        ButtonBackSpriteRodRight.setSize(ButtonBackSpriteRodRight.width * gameManager.uiScale.x, ButtonBackSpriteRodRight.height * gameManager.uiScale.y);
        ButtonBackSpriteRodRight.positionFromTopLeft(0.05f, -1);

        pauseSprite = gameManager.mainMenuToolkit.addSprite("pauselabel.png", 0, 0, UIZ.GUI_BUTTONS);        // pause label
        pauseSprite.setSize(pauseSprite.width * gameManager.uiScale.x, pauseSprite.height * gameManager.uiScale.y);
        pauseSprite.positionFromTopLeft(0.1f, -1);                                               // pause label

        resumeButton = UIButton.create(gameManager.mainMenuToolkit, "Resume.png", "Resume.png", 0, 0);  // resume button
        resumeButton.setSize(resumeButton.width * gameManager.uiScale.x, resumeButton.height * gameManager.uiScale.y);
        resumeButton.positionFromTopLeft(0.15f, -1);                                            // resume button
        resumeButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
        resumeButton.touchDownSound = gameManager.buttonSound;
        // Resume runs the un-pause branch of AnimateUI with a linear ease over 0.2 s.
        resumeButton.onTouchUpInside += (sender) =>					// resume onTouchUpInside handling
        {
            gameManager.StartCoroutine(AnimateUI(0.2f, false, Easing.Linear.easeIn));
        };

        menuButton = UIButton.create(gameManager.mainMenuToolkit, "menu.png", "menu.png", 0, 0, UIZ.TOP_LAYER);  // menu button
        menuButton.setSize(menuButton.width * gameManager.uiScale.x, menuButton.height * gameManager.uiScale.y);
        menuButton.positionFromTopLeft(0.32f, -1);                                               // menu button
        menuButton.highlightedTouchOffsets = new UIEdgeOffsets(30);
        menuButton.touchDownSound = gameManager.buttonSound;
        // The menu button can only be reached while paused, so the pause is flipped back before
        // leaving for the main menu; the state change then leads to Exit, which tears this UI
        // down.
        menuButton.onTouchUpInside += (sender) =>						// menu onTouchUpInside handling
        {
            gameManager.FlipPause();
            gameManager.ChangeState(GameManager.State.MainMenu);
        };
    }

    private void ShowPauseScreen(bool isShow)
    {

    }
    // Destroy pause screen ui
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

    //// spawn fruit method
    private void SpawnFruit(bool isright, Vector3 spawnPosition)
    {
        // Loads the Cowboy prefab and gives it a random z tilt of -50 to 49 degrees.
        go = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Cowboy"), spawnPosition, Quaternion.Euler(0, 0, UnityEngine.Random.Range(-50, 50))) as GameObject;
        gameManager.CowboySound();
        // isright selects a positive x push; otherwise a negative x push is used. The upward force
        // is 350 to 549, so the prefab is thrown up and sideways.
        if (isright)
        {
            go.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(200, 250), UnityEngine.Random.Range(350, 550), 0.0f));
        }
        else
        {
            go.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(-200, -250), UnityEngine.Random.Range(350, 550), 0.0f));
        }

    }
    //// spawn bomb method
    private void SpawnBomb(bool isleft, Vector3 spawnPosition)
    {
        // Same launch pattern as SpawnFruit for the Bomb prefab, but direction comes from isleft
        // and no sound plays; the instance is kept only in a local.
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Bomb"), spawnPosition, Quaternion.Euler(0, 0, UnityEngine.Random.Range(-50, 50))) as GameObject;
        if (isleft)
        {
            go.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(200, 250), UnityEngine.Random.Range(350, 550), 0.0f));
        }
        else
        {
            go.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(-200, -250), UnityEngine.Random.Range(350, 550), 0.0f));
        }
    }

    private IEnumerator GameOver()
    {
        // Leaves the "Game Over" text on screen for 3 s before switching state; the text is
        // cleared after ChangeState.
        yield return new WaitForSeconds(3);
        gameManager.ChangeState(GameManager.State.GameOver);
        GameOverText.text = String.Empty;
    }

    /// <summary>
    /// Hides or shows the whole HUD at once. Passing false shows all three lives icons whatever the
    /// count, unlike the resume path in AnimateUI.
    /// </summary>
    public void ButtonHide(bool isHide)
    {
        pauseButton.hidden = isHide ;
        pushButtonLeft.hidden = isHide;
        pushButtonRight.hidden = isHide;
        life1.hidden = isHide;
        life2.hidden = isHide;
        life3.hidden = isHide;
        scoreText2.hidden = isHide;
        scoreText.hidden = isHide;
        sliceCowboy1.hidden = isHide;
        sliceCowboy2.hidden = isHide;
        cowboyHead.hidden = isHide;
        pipe1.hidden = isHide;
        pipe2.hidden = isHide;
    }

    /// <summary>
    /// Removes one life and hides the matching icon. Hits during the ready/go countdown are
    /// ignored, and the count never goes below zero here.
    /// </summary>
    public void livesSubtract()
    {
        if (isReady)
        {
            if (gameManager.Lives <= 0)
            {
                return;
            }
            // The icon hidden matches the count before the decrement, e.g. Lives 3 hides life3 and
            // leaves 2.
            if (gameManager.Lives == 3)
            {
                life3.hidden = true;
            }
            if (gameManager.Lives == 2)
            {
                life2.hidden = true;
            }
            if (gameManager.Lives == 1)
            {
                life1.hidden = true;
            }
            gameManager.Lives--;
        }

    }

    /// <summary>
    /// Builds a fresh round; ReadyGoText is started last so the countdown begins only after all UI
    /// and objects exist.
    /// </summary>
    public override void Init()
    {
        isReady = false;
        // Both sides start unlocked, since a coroutine stopped in an earlier Exit may never have
        // reset its flag.
        CanSpawnRight = true;
        CanSpawnLeft = true;
        gameManager.advertisements.HideAds();

        gameManager.StopMusic();

        // Sets the score threshold: Easy 30, Medium 40, Hard 50. If the difficulty matches none of
        // these, minScore keeps its previous value.
        if (gameManager.CurrentGameDifficulties == GameManager.GameDifficulties.Easy)
        {
            minScore = 30;
        }
        else if (gameManager.CurrentGameDifficulties == GameManager.GameDifficulties.Medium)
        {
            minScore = 40;

        }
        else if (gameManager.CurrentGameDifficulties == GameManager.GameDifficulties.Hard)
        {
            minScore = 50;
        }

        gameManager.Score = 0;
        gameManager.CowboySlice = 0;

        // Removes any existing object named "Wall" before a new one is created below, so walls
        // from earlier rounds do not stack up.
        GameObject wall = GameObject.Find("Wall");
        if (wall != null)
        {
            UnityEngine.Object.Destroy(wall);
        }

        gameManager.Lives = 3;

        textManager = new UIText(gameManager.fontToolKit, "englishFont", "englishFont.png");
        // The three life markers use the same "x" text at decreasing scales, 0.9, 0.7 and 0.5,
        // placed left to right.
        life1 = textManager.addTextInstance("x", 0, 0, 0.9f * gameManager.uiScale.x, UIZ.GUI_BUTTONS);
        life1.positionFromTopLeft(0.2f, 0.03f);

        life2 = textManager.addTextInstance("x", 0, 0, 0.7f * gameManager.uiScale.x, UIZ.GUI_BUTTONS);
        life2.positionFromTopLeft(0.2f, 0.07f);

        life3 = textManager.addTextInstance("x", 0, 0, 0.5f * gameManager.uiScale.x, UIZ.GUI_BUTTONS);
        life3.positionFromTopLeft(0.2f, 0.1f);

        scoreText = textManager.addTextInstance("Score ", 0, 0, 0.5f * gameManager.uiScale.x, UIZ.GUI_BUTTONS);
        scoreText.positionFromTopLeft(0.08f, 0.13f);
        // Starts empty; Update writes gameManager.Score into it every frame.
        scoreText2 = textManager.addTextInstance(string.Empty, 0, 0, 0.5f * gameManager.uiScale.x, UIZ.GUI_BUTTONS);
        scoreText2.positionFromTopLeft(0.13f, 0.13f);

        // Created hidden with "TIME UP"; Update replaces the text with " Game Over" when lives run
        // out.
        GameOverText = textManager.addTextInstance("TIME UP", 0, 0, 1.5f * gameManager.uiScale.x, UIZ.GUI_BUTTONS);
        GameOverText.positionFromTopLeft(0.4f, 0.3f);
        GameOverText.hidden = true;

        sliceCowboy1 = textManager.addTextInstance("X", 0, 0, 0.5f * gameManager.uiScale.x, UIZ.GUI_BUTTONS);
        sliceCowboy1.positionFromTopLeft(0.01f, 0.1f);

        sliceCowboy2 = textManager.addTextInstance(string.Empty + gameManager.CowboySlice, 0, 0, 0.5f * gameManager.uiScale.x, UIZ.GUI_BUTTONS);
        sliceCowboy2.positionFromTopLeft(0.01f, 0.13f);
        cowboyHead = gameManager.mainMenuToolkit.addSprite("cowboyHead.png", 0, 0, UIZ.GUI_CONTROLS);
        cowboyHead.setSize(cowboyHead.width * gameManager.uiScale.x, cowboyHead.height * gameManager.uiScale.y);
        cowboyHead.positionFromTopLeft(0.01f, 0);

        // Must run before the pause button handler can be used, since AnimateUI moves the sprites
        // and buttons it creates.
        PauseScreen();

        player = UnityEngine.Object.Instantiate(Resources.Load("prefabs/Slicer")) as GameObject;

        player.name = "Slicer";

        backwall = UnityEngine.Object.Instantiate(Resources.Load("prefabs/Wall")) as GameObject;
        backwall.name = "Wall";

        pipe1 = gameManager.mainMenuToolkit.addSprite("pipeLeft.png", 0, 0, UIZ.GUI_CONTROLS);
        pipe1.setSize(pipe1.width * gameManager.uiScale.x, pipe1.height * gameManager.uiScale.y);
        pipe1.positionFromTopLeft(0.48f, 0);

        pipe2 = gameManager.mainMenuToolkit.addSprite("pipeRight.png", 0, 0, UIZ.GUI_CONTROLS);
        pipe2.setSize(pipe2.width * gameManager.uiScale.x, pipe2.height * gameManager.uiScale.y);
        pipe2.positionFromTopLeft(0.5f, 0.86f);

        pushButtonLeft = UIButton.create(gameManager.mainMenuToolkit, "wwwww.png", "wwwww.png", 0, 0);
        pushButtonLeft.setSize(pushButtonLeft.width * gameManager.uiScale.x, pushButtonLeft.height * gameManager.uiScale.y);
        pushButtonLeft.positionFromTopLeft(0.78f, 0.01f);

        // Starts a left-side burst from (-5.5, 1, 0) and locks the left side until that burst
        // ends; presses before isReady are ignored.
        pushButtonLeft.onTouchUpInside += (sender) =>
        {
            if (isReady && CanSpawnLeft)
            {
                gameManager.StartCoroutine(Spawn(0.2f, true, new Vector3(-5.5f, 1.0f, 0.0f), true));
                CanSpawnLeft = false;
            }
        };

        pushButtonRight = UIButton.create(gameManager.mainMenuToolkit, "wwwww.png", "wwwww.png", 0, 0);
        pushButtonRight.setSize(pushButtonRight.width * gameManager.uiScale.x, pushButtonRight.height * gameManager.uiScale.y);
        pushButtonRight.positionFromTopLeft(0.78f, 0.86f);

        // Mirror of the left button: the burst starts from (5.5, 1, 0) with both side flags false,
        // so spawns are pushed toward negative x.
        pushButtonRight.onTouchUpInside += (sender) =>
        {
            if (isReady && CanSpawnRight)
            {
                gameManager.StartCoroutine(Spawn(0.2f, false, new Vector3(5.5f, 1.0f, 0.0f), false));
                CanSpawnRight = false;
            }
        };

        pauseButton = UIButton.create(gameManager.mainMenuToolkit, "player_pause.png", "player_pause.png", 0, 0);
        pauseButton.setSize(pauseButton.width * gameManager.uiScale.x, pauseButton.height * gameManager.uiScale.y);
        pauseButton.positionFromTopLeft(0, 0.92f);

        // Hides every HUD element, including GameOverText, before the pause slide begins; the
        // resume branch of AnimateUI shows them again.
        pauseButton.onTouchUpInside += (sender) =>					// pause onTouchUpInside handling
        {
            pauseButton.hidden = true;
            pushButtonLeft.hidden = true;
            pushButtonRight.hidden = true;
            life1.hidden = true;
            life2.hidden = true;
            life3.hidden = true;
            scoreText2.hidden = true;
            scoreText.hidden = true;
            GameOverText.hidden = true;
            sliceCowboy1.hidden = true;
            sliceCowboy2.hidden = true;
            cowboyHead.hidden = true;
            pipe1.hidden = true;
            pipe2.hidden = true;
            gameManager.StartCoroutine(AnimateUI(0.2f, true, Easing.Sinusoidal.easeIn));
        };

        // "Ready" is visible and "Go" hidden at start; ReadyGoText swaps them and then hides both.
        readySprite = gameManager.mainMenuToolkit.addSprite("Ready.png", 0, 0, UIZ.GUI_CONTROLS);
        readySprite.setSize(readySprite.width * gameManager.uiScale.x, readySprite.height * gameManager.uiScale.y);
        readySprite.positionFromTopLeft(0.4f, 0.3f);
        readySprite.hidden = false;

        goSprite = gameManager.mainMenuToolkit.addSprite("Go.png", 0, 0, UIZ.GUI_CONTROLS);
        goSprite.setSize(goSprite.width * gameManager.uiScale.x, goSprite.height * gameManager.uiScale.y);
        goSprite.positionFromTopLeft(0.4f, 0.4f);
        goSprite.hidden = true;

        gameManager.StartCoroutine(ReadyGoText(1.0f));
        pauseButton.touchDownSound = gameManager.buttonSound;
    }

    /// <summary>
    /// Runs each frame. It refreshes the score and slice counters and handles the end of the round
    /// once.
    /// </summary>
    public override void Update()
    {
        Debug.Log(gameManager.Lives);
        // The end-of-round block runs only once: Lives is then decremented to -1, so the check
        // fails on later frames, and livesSubtract cannot lower it further.
        if (gameManager.Lives == 0)
        {
            ButtonHide(true);
            GameOverText.hidden = false;
            GameOverText.text = " Game Over";
            gameManager.Lives--;
            // The result is a threshold test, e.g. on Medium a score of 40 calls Success and 39
            // calls Fail.
            if (gameManager.Score >= minScore)
            {
                gameManager.Success();
            }
            else
            {
                gameManager.Fail();
            }

            // The state change is delayed 3 s by the GameOver coroutine, so the message stays
            // visible; the HUD is already hidden by ButtonHide.
            gameManager.StartCoroutine(this.GameOver());
        }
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
    /// Coroutines are stopped first, so no pending Spawn, AnimateUI or GameOver step runs against
    /// UI that is destroyed below. This stops every coroutine on the manager, not only those
    /// started here.
    /// </summary>
    public override void Exit()
    {
        gameManager.StopAllCoroutines();
        // Destroys the pause panel and pauseButton; the remaining HUD, prefab instances and
        // ready/go sprites follow.
        DestroyPauseScreen();
        pushButtonLeft.destroy();
        pushButtonRight.destroy();
        UnityEngine.Object.Destroy(player);
        UnityEngine.Object.Destroy(spawner);
        UnityEngine.Object.Destroy(backwall);
        life1.destroy();
        life2.destroy();
        life3.destroy();
        scoreText2.destroy();
        scoreText.destroy();
        GameOverText.destroy();
        pipe1.destroy();
        pipe2.destroy();
        cowboyHead.destroy();
        sliceCowboy1.destroy();
        sliceCowboy2.destroy();
        readySprite.destroy();
        goSprite.destroy();

        // The UIText is only dropped, not destroyed; its text instances were destroyed one by one
        // above.
        textManager = null;
    }
}
