/*
 * Cycles one texture sequence across every object tagged Flag, moving one frame forward each time
 * more than animationDelay seconds have passed.
 */
using UnityEngine;

public class FlagManager : MonoBehaviour {
	
	public float animationDelay = 0.5f;
	public Texture[] flagTextures;
	
	private int frameIndex;
	private float animationCounter;
	
	private GameObject[] flags;
	
	// Use this for initialization
	public void Awake () {
		flags = GameObject.FindGameObjectsWithTag("Flag");
		animationCounter = Time.time;
	}
	
	public void Update () {
		if(Time.time > animationCounter+animationDelay)
		{
			UpdateFlagAnimation();
			frameIndex++;
			animationCounter = Time.time;
		}
	}
	
	public void UpdateFlagAnimation()
	{
		foreach (GameObject go in flags) {
			// The wrap check runs before each assignment, so with three textures a frameIndex of 3
			// resets to 0 before it is used, and every flag gets the same frame.
			if(frameIndex >= flagTextures.Length) 
			{
				frameIndex = 0;
			}
		  go.renderer.sharedMaterial.mainTexture = flagTextures[frameIndex];
		}
	}
}
