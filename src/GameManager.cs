/*
 * Central controller for the game: it keeps one GameState object per State value and forwards
 * Update, FixedUpdate and OnGUI to the active one, and ChangeState calls Exit on the old state and
 * then Init on the new one. It owns the shared score, lives, mode and difficulty, which the states
 * and the Bomb and CowBoy objects reach through a GameObject named GameManager. Settings and high
 * scores live in PlayerPrefs. Six AudioSources each carry one kind of sound so that different
 * sounds can overlap. Swarm handles login and leaderboards.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Values double as indexes into gameState; Count must stay last because its value sizes that
    /// array.
    /// </summary>
    public enum State
    {
        Initial,
        MainMenu,
        Option,
        Pets,
        Modes,
        Arcade,
        Classic,
        GameOver,
        Difficulty,
        OptionPause,
        Help,

        Count
    }

    public enum GameModes
    {
        Arcades,
        Classic
    }

    public enum GameDifficulties
    {
        Easy,
        Medium,
        Hard
    }

    [HideInInspector]
    public Advertisements advertisements;
    [HideInInspector]
    public UIToolkit mainMenuToolkit;
    [HideInInspector]
    public UIToolkit levelsToolKit;
    [HideInInspector]
    public UIToolkit animalToolkit;
    [HideInInspector]
    public UIToolkit gamePlayToolkit;
    [HideInInspector]
    public UIToolkit fontToolKit;

    public Vector2 uiScale;

    private GameState[] gameState = new GameState[(int)State.Count];
    /// <summary>
    /// Defaults to Initial, the first value, which ChangeState treats as having nothing to exit.
    /// </summary>
    private State activeState;
    private bool isloading = false;

    private bool sound;

    public AudioClip buttonSound;
    public AudioClip GameMusic;

    private int lives;
    private int score;
    private int cowboySlice;
    private int bestScore;
    private bool isTimeEnd;

    /// <summary>
    /// Public mirrors of Score and CowboySlice, refreshed every frame in Update.
    /// </summary>
    public int scoreSave;
    public int cowboySliceSave;


    /// <summary>
    /// Written only by the single-argument ChangeState.
    /// </summary>
    private State previousState;
    private GameModes gameMode;
    private GameDifficulties gamedifficulties;

    private AudioClip MetalhitSound;
    private AudioClip BgMusic;
    private AudioClip gamePlayMusic;
    private AudioClip cheerSound;
    private AudioClip scoreSound;

    public int CowboySlice
    {
        set { cowboySlice = value; }
        get { return cowboySlice; }
    }

    public bool TimeEnd
    {
        get { return isTimeEnd; }
        set { isTimeEnd = value; }
    }

    /// <summary>
    /// source1 carries music, source2 the metal hit, source3 cowboy pain, source4 slicing, source5
    /// the cowboy voice and source6 the combo; each one plays only when idle, so a repeat trigger
    /// during playback is dropped.
    /// </summary>
    private AudioSource source1;
    private AudioSource source2;
    private AudioSource source3;
    private AudioSource source4;
    private AudioSource source5;
    private AudioSource source6;

   
    private ShakeEffect shakeEffect;

    public State PreviousState
    {
        set { previousState = value; }
        get { return previousState; }
    }

    public int Score
    {
        set { score = value; }
        get { return score; }
    }

    public int Lives
    {
        set { lives = value; }
        get { return lives; }
    }

    public bool Sound
    {
        set { sound = value; }
        get { return sound; }
    }

    public int MusicState
    {
        // 0 means music on and 1 means off, as written by MusicOnOff; a missing key reads 0, so
        // music is on by default.
        get { return PlayerPrefs.GetInt("MusicONOFF"); }
    }

    public AudioClip ButtonDownSound
    {
        set { buttonSound = value; }
        get { return buttonSound; }
    }

    public bool IsLoading
    {
        set { isloading = value; }
        get { return isloading; }
    }

    public GameModes CurrentMode
    {
        set { gameMode = value; }
        get { return gameMode; }
    }

    public GameDifficulties CurrentGameDifficulties
    {
        set { gamedifficulties = value; }
        get { return gamedifficulties; }
    }

    #region Swarm Variable
    private int applicationId = 0;
    private string applicationKey = "YOUR_SWARM_APP_KEY";
    /// <summary>
    /// The two leaderboard ids choose the board in SubmitScore.
    /// </summary>
    private int  arcadeleaderboardId=3135;
    private int classicleaderboardId = 3335;
    /// <summary>
    /// SwarmInit's login listener, replaced on each call so that a login runs only the last action.
    /// </summary>
    private SwarmLoginManager.LoginListener swarmInitListener;
    #endregion


    // Use this for initialization

    void Awake()
    {
        Debug.Log("Creating RevMob Session");
        shakeEffect = Camera.main.GetComponent<ShakeEffect>();
        // Adding Advertisements runs its Awake, and so StartRevMob, at once.
        advertisements = gameObject.AddComponent<Advertisements>();
        MetalhitSound = (AudioClip)Resources.Load("Sounds/Metal hit");
        BgMusic = (AudioClip)Resources.Load("Sounds/BGMusic");
        gamePlayMusic = GameMusic;

    }

	void Start () {
        
        // The sources exist only from here on, which is why the sound methods check source2 to
        // source6 for null: CowBoy.Awake may call CowboySound earlier.
        MakeAudioSource();
        TimeEnd = false;
        Lives = 3;
        score = 0;
        SetUIScaleFactor();
        SetSound();
        GameObject UIPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/UI"), Vector3.zero, Quaternion.identity);
        UIPrefab.gameObject.name = "UI";
        // These lookups come after the prefab is instantiated, so objects it adds under these
        // names can already be found.
        mainMenuToolkit = GameObject.Find("MenuToolKit").GetComponent<UIToolkit>(); 
        fontToolKit = GameObject.Find("fontToolKit").GetComponent<UIToolkit>();

        


        // Every state gets this manager; Initial and Pets get no slot, so only the states filled
        // here can be made active.
        gameState[(int)State.MainMenu] = new MainMenu(this);
        gameState[(int)State.Option] = new Option(this);
        gameState[(int)State.Modes] = new ModeSelection(this);
        gameState[(int)State.Arcade] = new Arcade(this);
        gameState[(int)State.Classic] = new Classic(this);
        gameState[(int)State.GameOver] = new GameOver(this);
        gameState[(int)State.Difficulty] = new Difficulty(this);
        gameState[(int)State.OptionPause] = new OptionPause(this);
        gameState[(int)State.Help] = new Help(this);
        // A later login or cancel in InitStart's listener switches to MainMenu again.
        InitStart();
        ChangeState(State.MainMenu);

	}
	
	// Update is called once per frame
	void Update () {
        scoreSave = Score;
        cowboySliceSave = CowboySlice;
        gameState[(int)activeState].Update();
	}

    void FixedUpdate()
    {
        gameState[(int)activeState].FixedUpdate();
    }

    void OnGUI()
    {
        
        if (IsLoading)
        {
            // The overlay is drawn before the state's GUI, so the state draws on top of it; the
            // texture is loaded from Resources on every OnGUI call while loading.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), (Texture)Resources.Load("Texture/loading"));

        }
        gameState[(int)activeState].OnGUI();
    }

    public void  SaveArcadeScore()
    {
        // Overwrites the stored value with the current Score, with no comparison against the old
        // one.
        PlayerPrefs.SetFloat("ArcadeScore",Score);
    }

    public float GetArcadeScore()
    {
        return PlayerPrefs.GetFloat("ArcadeScore");
    }

    public void SaveClassicScore()
    {
        PlayerPrefs.SetFloat("ClassicScore", Score);
    }

    public float GetClassicScore()
    {
        return PlayerPrefs.GetFloat("ClassicScore");
    }

    public State GetCurrentState()
    {
        return activeState;
    }

    public GameState GetGameState()
    {
        return gameState[(int)activeState];
    }

    public void ChangeState(State nextState)
    {
        // No state object sits in the Initial slot, so there is nothing to exit on the first
        // switch.
        if (activeState != State.Initial)
        {
            gameState[(int)activeState].Exit();
        }
        PreviousState = activeState;
        activeState = nextState;
        gameState[(int)activeState].Init();
        // Every switch through this overload resets the main camera's culling mask to one fixed
        // mask.
        Camera.mainCamera.cullingMask = 535;

    }

    /// <summary>
    /// Passes image to Init(string); unlike the other overload, it leaves PreviousState and the
    /// culling mask untouched.
    /// </summary>
    public void ChangeState(State nextState,string image)
    {
        if (activeState != State.Initial)
        {
            gameState[(int)activeState].Exit();
        }
        activeState = nextState;
        gameState[(int)activeState].Init(image);
    }

    #region GameManager Data Fetching
    /// <summary>
    /// SoundOn is stored inverted: 0 means on and 1 means off, so a missing key reads as on.
    /// AudioListener.volume mutes everything, music included.
    /// </summary>
    public void SoundOnOff(bool isOn)
    {
        if (isOn)
        {
            AudioListener.volume = 1;
            this.Sound = true;
            PlayerPrefs.SetInt("SoundOn", 0);
        }
        else
        {
            AudioListener.volume = 0;
            this.Sound = false;
            PlayerPrefs.SetInt("SoundOn", 1);
        }
    }

    /// <summary>
    /// Returns 0 for a missing key; SetPlayerPrefsInfo only ever writes 1, so these act as one-way
    /// flags.
    /// </summary>
    public int GetPlayerPrefsInfo(string name)
    {
        return PlayerPrefs.GetInt(name);
    }

    public void SetPlayerPrefsInfo(string name)
    {
        PlayerPrefs.SetInt(name, 1);
    }
    public void FlipPause()
    {
        // Any nonzero scale becomes 0. While it is 0, Time.deltaTime is 0 and Unity stops calling
        // FixedUpdate, so spins and physics forces halt.
        Time.timeScale = (Time.timeScale == 0) ? 1 : 0;
    }
    #endregion

    public void ShowFullScreenAds()
    {
        advertisements.DisplayFullScreenAds();
    }

    public void OpenAdsLinks()
    {
        advertisements.OpenAdLink();
    }

    private void SetUIScaleFactor()
    {
        // Reference size is 1024 for HD and 512 otherwise.
        float width = 1024;
        float height = 1024;
        if (!UI.isHD)
        {
            width = width * 0.5f;
            height = height * 0.5f;
        }
        float scaleWidth = Screen.width / width;
        float scaleHeight = Screen.height / height;
        Debug.Log(":::::::::: X ::::::::::::::::::: " + scaleWidth);
        Debug.Log(":::::::::: Y ::::::::::::::::::: " + scaleHeight);
        float scale = (scaleWidth > scaleHeight) ? scaleWidth : scaleHeight;
        // The scale is the sum of the two ratios divided by 2.5: a 1024x768 screen without HD
        // gives ratios of 2 and 1.5, so scale = 3.5 / 2.5 = 1.4.
        scale = (scaleWidth + scaleHeight) / 2.5f;
        uiScale = new Vector2(scale, scale);
        Debug.Log("UI Scale set to: " + uiScale);
    }

    private void SetSound()
    {
        // Reads the inverted SoundOn flag described at SoundOnOff.
        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            AudioListener.volume = 0;
            sound = false;
        }
        else
        {
            AudioListener.volume = 1;
            sound = true;
        }
    }

    #region Swarm Functions

    
    private void InitStart()
    {
        // If Swarm is initialized but not logged in, only the login is shown; otherwise it
        // initializes. The listener returns to MainMenu after a login or a cancel.
        if (Swarm.isInitialized() && !Swarm.isLoggedIn())
        {
            Swarm.showLogin();
        }
        else
        {
            Swarm.init(applicationId, applicationKey);

        }


        SwarmLoginManager.addLoginListener(status => {
            if (status == SwarmLoginManager.USER_LOGGED_IN)
            {
                ChangeState(State.MainMenu);
            }
            else if (status == SwarmLoginManager.LOGIN_STARTED)
            {
                Debug.Log("login started!");
            }
            else if (status == SwarmLoginManager.LOGIN_CANCELED)
            {
                ChangeState(State.MainMenu);
            }
            else if (status == SwarmLoginManager.USER_LOGGED_OUT)
            {
                Debug.Log("user logged out!");
            }
        });
    }

    /// <summary>
    /// isShowScore true opens the leaderboards, and false submits score to the arcade or classic
    /// board. When a login is needed, the action waits for USER_LOGGED_IN; for example,
    /// SwarmInit(false, true, 120) while logged in initializes Swarm and submits 120 to the arcade
    /// board.
    /// </summary>
    public void  SwarmInit(bool isShowScore,bool isArcade,float score)
    {
        if (Swarm.isInitialized() && !Swarm.isLoggedIn())
        {
            Swarm.showLogin();
        }
        else
        {
            Swarm.init(applicationId, applicationKey);
            if (isShowScore) ShowLeaderBoard();
            else SubmitScore(isArcade, score);
        }


        SwarmLoginManager.removeLoginListener(swarmInitListener);
        SwarmLoginManager.addLoginListener(swarmInitListener = status =>
        {
            if (status == SwarmLoginManager.USER_LOGGED_IN)
            {
                if (isShowScore) ShowLeaderBoard();
                else SubmitScore(isArcade, score);
            }
            else if (status == SwarmLoginManager.LOGIN_STARTED)
            {
                Debug.Log("login started!");
            }
            else if (status == SwarmLoginManager.LOGIN_CANCELED)
            {
                Debug.Log("login canceled!");
            }
            else if (status == SwarmLoginManager.USER_LOGGED_OUT)
            {
                Debug.Log("user logged out!");
            }
        });
    }
    public void SubmitScore(bool isArcade,float Score)
    {
        
            if (isArcade) SwarmLeaderboard.submitScore(arcadeleaderboardId, Score);
            else SwarmLeaderboard.submitScore(classicleaderboardId, Score);
        
    }

    public void ShowLeaderBoard()
    {
        Swarm.showLeaderboards();
    }
    #endregion

    #region Sound/Music Functions

    private void MakeAudioSource()
    {
        source1 = gameObject.AddComponent<AudioSource>();
        source1.playOnAwake = false;

        source2 = gameObject.AddComponent<AudioSource>();
        source2.playOnAwake = false;

        source3 = gameObject.AddComponent<AudioSource>();
        source3.playOnAwake = false;

        source4 = gameObject.AddComponent<AudioSource>();
        source4.playOnAwake = false;

        source5 = gameObject.AddComponent<AudioSource>();
        source5.playOnAwake = false;

        source6 = gameObject.AddComponent<AudioSource>();
        source6.playOnAwake = false;
    }

    public void PlayScoreSound()
    {
        audio.PlayOneShot(scoreSound);
    }

    public void StopMusic()
    {
        source1.Stop();
    }

    public void PlayBGMusic()
    {
        // Skips while source1 is playing, so repeated calls do not restart the track; MusicState
        // decides whether the loaded clip plays.
        if (!source1.audio.isPlaying)
        {
            source1.clip = BgMusic;
            if (MusicState == 0)
            {
                source1.Play();
            }
            else
            {
                source1.Stop();
            }
        }
    }

    /// <summary>
    /// Restarts source1 with the gameplay clip without checking MusicState.
    /// </summary>
    public void PlayGamePlayMusic()
    {
        source1.Stop();
        source1.clip = gamePlayMusic;
        source1.Play();
    }


    public void PlayMetalhitSound()
    {
        if (source2 != null && !source2.isPlaying)
        {
            source2.clip = MetalhitSound;
            source2.PlayOneShot(MetalhitSound);
        }

    }

    public void CowBoyHurt()
    {
        // Random.Range with int bounds excludes the upper bound, so rnd is 1 to 5 and loads
        // Cowboypain1 to Cowboypain5.
        int rnd = UnityEngine.Random.Range(1, 6);
        if (source3 != null && !source3.isPlaying)
        {
            source3.clip = (AudioClip)Resources.Load("Sounds/Cowboypain" + rnd);
            source3.Play();
        }

    }

    public void Slicing()
    {
        if (source4 != null && !source4.isPlaying)
        {
            source4.clip = (AudioClip)Resources.Load("Sounds/Knife slice4");
           source4.PlayOneShot(source4.clip);
        }

    }

    public void CowboySound()
    {
        // rnd is 1 to 3, picking CowBoy_1 to CowBoy_3.
        int rnd = UnityEngine.Random.Range(1, 4);
        if (source5 != null && !source5.isPlaying)
        {
            source5.clip = (AudioClip)Resources.Load("Sounds/CowBoy_" + rnd);
            source5.Play();
        }

    }
    public  void Success()
    {
        audio.PlayOneShot((AudioClip)Resources.Load("Sounds/Slicing Game - You made partener"));
    }
    public void Fail()
    {
        audio.PlayOneShot((AudioClip)Resources.Load("Sounds/Slicing Game - Try again 2"));
    }
    public void ComboSound()
    {
        if (source6 != null && !source6.isPlaying)
        {
           
                source6.clip = (AudioClip)Resources.Load("Sounds/Slicing Game - Combo");
                source6.PlayOneShot(source6.clip);
            
        }
    }

    /// <summary>
    /// Writes the same 0 = on, 1 = off flag that MusicState reads, then plays or stops whatever
    /// clip source1 holds.
    /// </summary>
    public void MusicOnOff(bool isOn)
    {
        if (isOn)
        {
            PlayerPrefs.SetInt("MusicONOFF", 0);
            source1.Play();
        }
        else
        {
            PlayerPrefs.SetInt("MusicONOFF", 1);
            source1.Stop();
        }
    }
    #endregion
    public void ShakeCamera()
    {
        // Delegates to the ShakeEffect found on the main camera in Awake.
        shakeEffect.CameraEffect();
    }
}
