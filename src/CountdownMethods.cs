/*
 * When the countdown option is on, this object's animation plays and SetToDone later sets isDone
 * and starts the shooter animation; otherwise Start does both at once.
 */
using UnityEngine;

public class CountdownMethods : MonoBehaviour {
	
	public Texture2D[] countdownTextures;
	
	public Animation shooterAnimation;
	
	static public bool isDone;

	public void Start () {
				
		if(OptionsManager.isCountdown == true)
		{
			animation.Play();
		}else{
			
			isDone = true;
			StartGame();
		}
	
	}
	
	/// <summary>
	/// val indexes countdownTextures directly, so it must lie within that array.
	/// </summary>
	public void SetTextureTo (int val){
	  renderer.material.mainTexture = countdownTextures[val];
	} 
	
	public void SetToDone ()
	{
		isDone = true;
		StartGame();
	}
	
	public void StartGame()
	{
		shooterAnimation.Play();
	}
	
	public void PlayAudio(AudioClip clip)
	{
		AudioSource.PlayClipAtPoint(clip, transform.position);	
	}
	
	

}
