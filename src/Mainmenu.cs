/*
 * Runs the main menu: an intro camera animation with music that a double tap or an 11 second timer
 * can skip, plus ray-based button handling on UICamera that loads the game, opens options and
 * writes the static OptionsManager settings. Each Animate method plays its element's animation at
 * most once through its own bool flag. The options glove slider stores its last local y, which
 * buttonOK turns into isGloveCentered.
 */
using UnityEngine;

public class Mainmenu : MonoBehaviour {
	
	public Camera UICamera;
	
	public GameObject logo;
	public GameObject playButton;
	public GameObject optionsButton;
	public GameObject gameCenterButton;
	public GameObject optionsMenu;
	
	public AudioSource music;
	
	private bool logoPlayed;
	private bool playPlayed;
	private bool optionsPlayed;
	private bool gameCenterPlayed;
	private bool musicStarted;
	
	private GameObject fadeInPlane;
	private bool isAnimationSkipped;
	private float offsetLastPosition;
	
	// Use this for initialization
	public void Start () {
		fadeInPlane =  transform.Find("FadeIn").gameObject;
		// The method is called by name, so renaming cancel_animation breaks this timer;
		// SkipAnimation ignores the call if a skip already happened.
		Invoke("cancel_animation", 11);
		
	}
	
	
	// Update is called once per frame
	public void Update () {
		UpdateMouseBehaviour();
		
		if(Input.touchCount > 0) {

        	// A tapCount above 1 means a double tap.
        	if (Input.GetTouch(0).tapCount > 1 ){
			
        		SkipAnimation();
			
			}
		}
	}
	
	public void cancel_animation() {
	 	SkipAnimation();
	}
	
	
	public void  UpdateMouseBehaviour (){
		// GetMouseButton stays true while the button is held, so a held press repeats the hit
		// action every frame.
		if(Input.GetMouseButton (0) ){
       		RaycastHit hit;
       		var ray =UICamera.ScreenPointToRay ( Input.mousePosition );
       
       		// Only hits within 10 units of the camera count.
       		if(Physics.Raycast ( ray , out hit , 10 ) )
       		{
				switch(hit.transform.name)
				{
					case "buttonPlay":
						Application.LoadLevel("GameScene");
						break;
					case "buttonOptions":
						optionsMenu.SetActiveRecursively(true);
						break;
					case "buttonGameCenter":
						break;
					case "buttonVibrationOn":
						OptionsManager.isVibration = true;
						break;
					case "buttonVibrationOff":
						OptionsManager.isVibration = false;
						break;
					case "buttonCountdownOn":
						OptionsManager.isCountdown = true;
						break;
					case "buttonCountdownOff":
						OptionsManager.isCountdown = false;
						break;
					case "buttonOK":
						
						// -1.06 is midway between the slider limits -1.27 and -0.85; a last
						// position of -1.2 selects centered, -0.9 does not.
						if(offsetLastPosition < -1.06f)
						{
							OptionsManager.isGloveCentered = true;
						}else{
							OptionsManager.isGloveCentered = false;
						}
						
						optionsMenu.SetActiveRecursively(false);
						break;

					case "Gloves":
					
						Vector3 glovesPos = hit.transform.position;
						// Only y follows the pointer; x and z keep their values.
						glovesPos.y = UICamera.ScreenToWorldPoint(Input.mousePosition).y;
						hit.transform.position = glovesPos;
					
						// Stored before the clamp below, so this value can fall outside -1.27 to
						// -0.85.
						offsetLastPosition = hit.transform.localPosition.y;
						Vector3 glovesLocalPos = hit.transform.localPosition;
						if(hit.transform.localPosition.y < -1.27f)
						{
							glovesLocalPos.y = -1.27f;
							hit.transform.localPosition = glovesLocalPos;
						}
						else if (hit.transform.localPosition.y > -0.85f )
						{
							glovesLocalPos.y = -0.85f;
							hit.transform.localPosition = glovesLocalPos;
						}

						break;
				}
			}
		}
	}

	
	/// <summary>
	/// musicStarted keeps later calls from restarting the music.
	/// </summary>
	public void  StartMusic (){
		if(musicStarted == false)
		{
			music.Play();
			musicStarted = true;
		}
	}
	
	//this is the port supposed to be called via keyframe system
	public void  AnimateLogo (){
		if(logoPlayed == false)
		{
			CameraShake.IncreaseMagnitude( 100 );		
			logo.animation.Play("animMenuLogo");
			logo.audio.Play();
			logoPlayed = true;
		}
	}
	
	//this used after AnimateLogo is done
	public void  PulseLogo (){
		logo.animation.Play("animLogoPulse");
	}

	public void  AnimatePlayButton (){
		if(playPlayed == false)
		{
			playButton.animation.Play("animPlayButton");
			playPlayed = true;
		}
	}
	
	public void AnimateOptionsButton (){
		if(optionsPlayed == false)
		{
			optionsButton.animation.Play("animOptionsButton");
			optionsPlayed = true;
		
		}
	}
	
	public void  AnimateGameCenterButton (){
		if(gameCenterPlayed == false)
		{
			gameCenterButton.animation.Play("animGameCenterButton");
			gameCenterPlayed = true;
		
		}
	}
	
	public void  DestroyFadeInPlane (){
		
		Destroy(fadeInPlane);
	}

	public void  SkipAnimation (){
		// Skips at most once, and only while the music is before sample 520000 and the camera
		// animation before 12 seconds; both are then moved to those points.
		if(isAnimationSkipped == false && music.timeSamples < 520000 && animation["animMainMenuCamera"].time < 12)
		{
		DestroyFadeInPlane();
		animation["animMainMenuCamera"].time = 12;
		// Sample applies the new time at once instead of waiting for the next animation update.
		animation.Sample();
		music.timeSamples = 520000;
		isAnimationSkipped = true;
		}
	}

}
