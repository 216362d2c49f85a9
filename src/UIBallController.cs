/*
 * Tracks the balls left and shows the count through ballTextures indexed by it; when the count
 * reaches 0 it waits 2 seconds, removes the pause button, calls AdMediator.showInterstitial, opens
 * the game-over menu and freezes time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIBallController : MonoBehaviour {
	
	private Dictionary<string, string> APP_IDS = new Dictionary<string, string>();
	
	public GameObject gameOverMenu;
	public GameObject ballsUI;
	public Texture[] ballTextures;
	public int currentBallCount = 5;
	public int check = 1;
	
	
	
	private GameObject pauseButton;
	private ScoreController scoreControllerScript;
	
	
	public void  Awake (){
		
		Debug.Log("[RevMob Sample App - JavaScript] Starting Session" );
		}
	
	// Use this for initialization
	public void  Start (){
		ballsUI.renderer.material.mainTexture = ballTextures[currentBallCount];
		pauseButton = GameObject.Find ( "PauseButton");
		scoreControllerScript = (ScoreController)GameObject.Find("Score").GetComponent(typeof(ScoreController) );
	}
	
	public void  RemoveBall ( int amount  ){
		
		currentBallCount -= amount;
		// ballTextures needs an entry for each count from 0 up to the starting count, six for the
		// default of 5.
		ballsUI.renderer.material.mainTexture = ballTextures[currentBallCount];
		
		// Only an exact count of 0 starts the game-over sequence.
		if(currentBallCount == 0)
		{
			StartCoroutine(GameOver());
		}
	}
	
	public int GetNumberOfBalls(){
		return currentBallCount;
		
	}
	
	
	
	public IEnumerator GameOver(){
		// WaitForSeconds runs on scaled time, and timeScale becomes 0 only after this wait ends.
		yield return new WaitForSeconds(2);
		Destroy(pauseButton);
		AdMediator.showInterstitial();
		gameOverMenu.SetActiveRecursively(true);
		Time.timeScale = 0;
	}
	
	
	public void  hi (){
		
		print("hi");
	}

}
