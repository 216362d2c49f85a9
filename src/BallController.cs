using UnityEngine;

/// <summary>
/// Drives one shot. A save is counted 2 seconds after spawn if the ball has not hit the goal or
/// gone out. A goal costs a ball and resets the multiplier.
/// </summary>
public class BallController : MonoBehaviour {
	
	public float swerveAmount;
	
	public GameObject[] glassCrack;
	public AudioClip gloveSound; 	
	public AudioClip ballSound;
	public AudioClip glassSound;
	
	private Transform uiTransform;
	
	//we use these UI references to manage the theme and the zonemap	
	private UIBallController ballsUIScript;
	private UIMultiplierController multiplierUIScript;
	private ScoreController scoreControllerScript;
	
	private float randomForce;
	private float savedCounter;
	
	public void  Awake (){
		
		uiTransform = (Transform)GameObject.Find("UI").GetComponent(typeof(Transform) );
		ballsUIScript = (UIBallController)GameObject.Find("BallsUI").GetComponent(typeof(UIBallController) );
		multiplierUIScript = (UIMultiplierController)GameObject.Find("MultiplierBar").GetComponent(typeof(UIMultiplierController) );
		scoreControllerScript = (ScoreController)GameObject.Find("Score").GetComponent(typeof(ScoreController) );
		// Start of the 2-second save window checked in FixedUpdate.
		savedCounter = Time.time;
		
		//add some random in the sound just for a little realism
		audio.pitch = Random.Range(0.8f,1.2f);
	}
	
	public void  Start (){
		// Sideways push picked once per ball. FixedUpdate then decays it.
		randomForce = Random.Range(-swerveAmount, swerveAmount);
	}

	public void  FixedUpdate (){
		
		rigidbody.AddForce(new Vector3(randomForce, 0, 0));
		// The swerve fades each physics step. After 10 steps it is 0.9^10, about 35% of the start
		// value.
		randomForce *= 0.9f;
		// Spin of about 1000 degrees per second around Y, scaled by the step time.
		Quaternion deltaRotation = Quaternion.Euler(new Vector3(0, 1000, 0) * Time.deltaTime);
		deltaRotation.x = deltaRotation.x * 0.005f;
		rigidbody.MoveRotation (rigidbody.rotation * deltaRotation);
		
		// Reaching here without hitting the goal or going out counts as a save. Shot destroys its
		// balls after 3 seconds, so the 2-second mark is reached once.
		if(Time.time > savedCounter+2)
		{
				
			//kill the ball
			Destroy(gameObject.collider);
			
			uiTransform.Find("SavedPlane").animation.Play("animUIDynamicScaleShort");
			// Scores with the current multiplier, e.g. x3 gives 150, before it is raised.
			scoreControllerScript.AddScore(50);
			
			//update the multiplier
			if(scoreControllerScript.scoreMultiplier < 10)
			{
				scoreControllerScript.scoreMultiplier += 1;
			}
			
			//update ui references
			multiplierUIScript.SetMultiplier(scoreControllerScript.scoreMultiplier);
			
			savedCounter = Time.time;
		}
	}
	
	//this function will be called when any gameobject (with a collider) collide with the ball ("other" is this gameobject "collider") :)
	public void  OnCollisionEnter ( Collision other  ){
		if(other.collider.name == "Goal")
		{
			// The crack appears where the ball touched the goal.
			GameObject glass = (GameObject)Instantiate(glassCrack[Random.Range(0,glassCrack.Length)], other.contacts[0].point, Quaternion.identity);
			
			//thanks to my previuos artifact, we need to rotate the props on run-time. bad practice, yes. whatever
			float rotationFix = 270;
			Quaternion newRot = glass.transform.rotation;
    		newRot.eulerAngles = new Vector3(rotationFix, newRot.eulerAngles.y, newRot.eulerAngles.z);
			glass.transform.rotation = newRot;

			AudioSource.PlayClipAtPoint(glassSound, transform.position);
			
			//shake the camera
			CameraShake.IncreaseMagnitude(2);
			
			//animate the ui
			uiTransform.Find("GoalPlane").animation.Play("animUIDynamicScale");
			
			//update ui references
			ballsUIScript.RemoveBall(1);
			// A goal sets the streak back to x1 for score and bar alike.
			scoreControllerScript.scoreMultiplier = 1;
			multiplierUIScript.SetMultiplier(scoreControllerScript.scoreMultiplier);
			
			//vibrate if toggle
			if(OptionsManager.isVibration == true)
			{
				Handheld.Vibrate();
			}
			
			//kill the ball
			Destroy(gameObject);
		}else if(other.collider.name == "Glove"){
			other.gameObject.animation.Play("animGloveWobble");
			
			audio.clip = gloveSound;
			audio.Play();
		}
		else if(other.collider.name == "Ground")
		{
			audio.clip = ballSound;
			// Each bounce gets a fresh pitch, so repeated bounces sound different.
			audio.pitch = Random.Range(0.8f,1.2f);
			audio.Play();
		}
	}
	
	public void OnTriggerEnter( Collider col  ){
		// A ball that leaves the field scores nothing and costs no ball.
		if(col.name == "Out")
		{
			uiTransform.Find("OutPlane").animation.Play("animUIDynamicScale");
			Destroy(gameObject);
		}	
	}
		
}
