/*
 * Builds a category-selection screen: Init puts a full-screen wood background on
 * gameManager.mainMenuToolkit, runs three helper methods whose bodies are empty, and logs the
 * screen height captured at construction. AnimateUIWide is a coroutine that slides the category
 * buttons horizontally one after another. Each UIAnimation it starts goes into buttonAnimations so
 * Exit can stop it. Exit stops coroutines and recorded animations first, then destroys the buttons
 * and the background. Every button is destroyed with a null-conditional call, so a button field
 * that was never assigned is skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Levels : GameState
{
	private UIScrollableVerticalLayout scroller;

	private UIButton animalButton;
	private UIButton kidButton;
	private UIButton natureButton;
	private UIButton oldButton;
	private UIButton vampiresButton;
	private UIButton citiesButton;
	private UIButton housesButton;
	private UIButton islandsButton;
	private UIButton villagesButton;
	private UIButton BabiesButton;
	private UIButton dressButton;
	private UIButton musicButton;
	private UIButton backButton;
	private UIButton categorieslabel;
	
	private UISprite backgroundButtonSprite;
	private UISprite backGroundPictureSprite;
	private UISprite backgroundButtonSprite1;
	private UISprite backgroundSprite;
	
	// Remember animations so that they can be stopped when the state is exited
	List<UIAnimation> buttonAnimations = new List<UIAnimation>();
	
	/// <summary>
	/// Field initializers run when the state object is constructed, so X and Y keep the screen size
	/// from that moment and do not follow later resolution changes.
	/// </summary>
	float X = Screen.width;
	float Y = Screen.height;	

	public Levels( GameManager gameManager )
	{
		this.gameManager = gameManager;
	}
		
	void Categories()
	{
	}
	void DrawRowWide(){

	}

	void DrawRowWideTwo(){


	}

	/// <summary>
	/// Waits 0.1 s before starting each tween, so the eleven buttons begin moving in a staggered
	/// order; the last starts about 1.1 s in and settles `seconds` after that. Only x is animated:
	/// y and z are reread from each button's current position. It yields WaitForSeconds, so it only
	/// runs when driven through StartCoroutine.
	/// </summary>
	private IEnumerator AnimateUIWide(float seconds, System.Func<float, float> easeEffect)
	{
		yield return new WaitForSeconds( 0.1f );
		// The factor 0 makes the target x always 0, whatever the screen width or uiScale, so the
		// back button slides to the left edge.
		UIAnimation ani14 = backButton.positionTo( seconds, new Vector3( Screen.width*0*gameManager.uiScale.x, backButton.position.y, backButton.position.z ), easeEffect );
		buttonAnimations.Add( ani14 );
		
		yield return new WaitForSeconds( 0.1f );
		// Targets are fractions of the raw Screen.width and are not multiplied by uiScale; on a
		// 1024-pixel-wide screen 0.15 gives x = 153.6.
		UIAnimation ani1 = animalButton.positionTo( seconds, new Vector3( Screen.width*0.15f, animalButton.position.y, animalButton.position.z ), easeEffect );
		buttonAnimations.Add( ani1 );
		
		yield return new WaitForSeconds( 0.1f );
		UIAnimation ani3 = housesButton.positionTo( seconds, new Vector3( Screen.width*0.03f, housesButton.position.y, housesButton.position.z ), easeEffect );
		buttonAnimations.Add( ani3 );
		
		yield return new WaitForSeconds( 0.1f );
		UIAnimation ani9 = kidButton.positionTo( seconds, new Vector3( Screen.width*0.01f, kidButton.position.y, kidButton.position.z ), easeEffect );
		buttonAnimations.Add( ani9 );
		
		yield return new WaitForSeconds( 0.1f );
		UIAnimation ani10 = villagesButton.positionTo( seconds, new Vector3( Screen.width*0.35f, villagesButton.position.y, villagesButton.position.z ), easeEffect );
		buttonAnimations.Add( ani10 );
		
		yield return new WaitForSeconds( 0.1f );
		UIAnimation ani4 = BabiesButton.positionTo( seconds, new Vector3( Screen.width*0.58f, BabiesButton.position.y, BabiesButton.position.z ), easeEffect );
		buttonAnimations.Add( ani4 );
		
		yield return new WaitForSeconds( 0.1f );
		UIAnimation ani5 = natureButton.positionTo( seconds, new Vector3( Screen.width*0.68f, natureButton.position.y, natureButton.position.z ), easeEffect );
		buttonAnimations.Add( ani5 );
		
		yield return new WaitForSeconds( 0.1f );
		UIAnimation ani7 = vampiresButton.positionTo( seconds, new Vector3( Screen.width*0.45f, vampiresButton.position.y, vampiresButton.position.z ), easeEffect );
		buttonAnimations.Add( ani7 );
		
		yield return new WaitForSeconds( 0.1f );
		UIAnimation ani11 = oldButton.positionTo( seconds, new Vector3( Screen.width*0.26f, oldButton.position.y, oldButton.position.z ), easeEffect );
		buttonAnimations.Add( ani11 );
		
		yield return new WaitForSeconds( 0.1f );
		UIAnimation ani12 = islandsButton.positionTo( seconds, new Vector3( Screen.width*0.25f, islandsButton.position.y, islandsButton.position.z ), easeEffect );
		buttonAnimations.Add( ani12 );
		
		yield return new WaitForSeconds( 0.1f );
		UIAnimation ani8 = citiesButton.positionTo( seconds, new Vector3( Screen.width*0.68f, citiesButton.position.y, citiesButton.position.z ), easeEffect );
		buttonAnimations.Add( ani8 );
		
	}
	
	public override void Init()
	{    
			
		// The background is stretched to the full screen and anchored at the top-left corner, so
		// its image's aspect ratio is not preserved.
		backgroundSprite = gameManager.mainMenuToolkit.addSprite("Wood_Floors_by_texturemaker.jpg", 0, 0, 2);
		backgroundSprite.setSize(Screen.width, Screen.height); 
		backgroundSprite.positionFromTopLeft(0, 0);
		
		DrawRowWide();
		DrawRowWideTwo();
		Categories();
		// Logs Y, the height read at construction, not Screen.height at the time Init runs.
		Debug.Log("" + Y);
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
	
	public override void OnGUI(){}
	
	/// <summary>
	/// Coroutines are stopped first so AnimateUIWide cannot start a new tween on a button after it
	/// is destroyed. The recorded animations are stopped before their buttons are destroyed.
	/// backgroundSprite is used without a null check, so Exit needs Init to have run.
	/// </summary>
	public override void Exit()
	{
		gameManager.StopAllCoroutines();
		for( int i = 0; i < buttonAnimations.Count; ++i )
		{
			buttonAnimations[i].stop();
		}
		
		// Emptying the list keeps stopped animations from being stopped again if this instance is
		// initialised and exited a second time.
		buttonAnimations.Clear();
		
		animalButton?.destroy();
		kidButton?.destroy();
		natureButton?.destroy();
		oldButton?.destroy();		
		vampiresButton?.destroy();
		citiesButton?.destroy();
		housesButton?.destroy();
		islandsButton?.destroy();
		villagesButton?.destroy();
		BabiesButton?.destroy();
		backButton?.destroy();
		
		
		backgroundSprite.destroy();
	}
}
