/*
 * Spawns a ball at instantiateTransform with a random sideways and upward velocity and speed
 * toward negative z, points the shadow at it and destroys it after 3 seconds. Every fifth call
 * raises speed by 2.
 */
using UnityEngine;
using System.Collections;

public class Shot : MonoBehaviour {
	
	public GameObject ball;
	public float speed;
	public Vector2 swerveRange;
	private Vector2 randomForce;
	
	public FollowTarget ballShadow;
	

	public Transform instantiateTransform;
	
	public Animation  animationTarget;
	
	public int loopCounter;
	
	public IEnumerator UpdateAnimation() {
		// Waits for the length of the angry clip before playing the kick.
		yield return new WaitForSeconds(animationTarget["angry"].length);       
		animationTarget.Play("animKick");
	}
	
	public void  ShootOnce (){
		
		print("call shoot once");
		
		// loopCounter starts at 0, so calls 1, 6, 11 and so on add 2 before shooting.
		if(loopCounter % 5 == 0){
			speed += 2;
		}
		loopCounter ++;
				
		print("speed is" + loopCounter + "    " + speed);
		print("call    shootonce");
		
		randomForce.x = Random.Range(-swerveRange.x, swerveRange.x);
		// Upward speed is drawn between 3 and swerveRange.y.
		randomForce.y = Random.Range(3, swerveRange.y);
		
		GameObject go = (GameObject)Instantiate(ball, instantiateTransform.position, Quaternion.identity);
		go.rigidbody.velocity = new Vector3 (randomForce.x, randomForce.y, -speed);
		
		ballShadow.target = go.transform;
	
		Destroy(go, 3);
	
	}
	
	public void  ShowBall (){
		instantiateTransform.renderer.enabled = true;
	}
	
	public void  HideBall (){
		instantiateTransform.renderer.enabled = false;
	}

}
