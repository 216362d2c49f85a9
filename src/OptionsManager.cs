/*
 * Holds the static game options read by other scripts and, every frame, shows them on the on/off
 * button pairs: the button matching the current value gets the active texture and the other the
 * normal one.
 */
using UnityEngine;

public class OptionsManager : MonoBehaviour 
{
	public Texture2D texOnNormal;
	public Texture2D texOnActive;
	public Texture2D texOffNormal;
	public Texture2D texOffActive;
	
	public Renderer vibrationOnButton;
	public Renderer vibrationOffButton;
	public Renderer countdownOnButton;
	public Renderer countdownOffButton;
	
	/// <summary>
	/// Vibration and countdown start on and isGloveCentered starts false; as static fields they
	/// keep their values across scene loads.
	/// </summary>
	static public bool isVibration = true;
	static public bool isCountdown = true;
	static public bool isGloveCentered;
	
	public void Update()
	{
		UpdateButtonTextures();
	}
	
	public void UpdateButtonTextures() 
	{
	  	if(isVibration == true)	
	  	{
			vibrationOnButton.material.mainTexture = texOnActive;
			vibrationOffButton.material.mainTexture = texOffNormal;
	  	}else{
			vibrationOnButton.material.mainTexture = texOnNormal;
			vibrationOffButton.material.mainTexture = texOffActive;
		}
		
	  	if(isCountdown == true)	
	  	{
			countdownOnButton.material.mainTexture = texOnActive;
			countdownOffButton.material.mainTexture = texOffNormal;
		}else{
			countdownOnButton.material.mainTexture = texOnNormal;
			countdownOffButton.material.mainTexture = texOffActive;
		}
	
	}
}
