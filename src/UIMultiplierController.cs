/*
 * Shows the current score multiplier by picking its texture; only the values 1 to 5 and 10 have
 * one, at indices 0 to 5, and any other value is stored while the shown texture stays unchanged.
 */
using UnityEngine;

public class UIMultiplierController : MonoBehaviour {
	
	public GameObject multiplierUI;
	public Texture[] multiplierTextures;
	public int currentMultiplier;
		
	// Use this for initialization
	public void  Start (){
	
		// Here currentMultiplier is the index itself, without the mapping SetMultiplier applies.
		multiplierUI.renderer.material.mainTexture = multiplierTextures[currentMultiplier];
	}
	
	public void  SetMultiplier ( int val  ){
		
		currentMultiplier = val;
		
		switch (currentMultiplier)
		{
			case 1:
				multiplierUI.renderer.material.mainTexture = multiplierTextures[0];
				break;
			case 2:
				multiplierUI.renderer.material.mainTexture = multiplierTextures[1];
				break;
			case 3:
				multiplierUI.renderer.material.mainTexture = multiplierTextures[2];
				break;
			case 4:
				multiplierUI.renderer.material.mainTexture = multiplierTextures[3];
				break;
			case 5:
				multiplierUI.renderer.material.mainTexture = multiplierTextures[4];
				break;
			case 10:
				multiplierUI.renderer.material.mainTexture = multiplierTextures[5];
				break;
		}
	
	}
	
	public void  RemoveMultiplier ( int amount  ){
		
		currentMultiplier -= amount;
		SetMultiplier(currentMultiplier);
		
		
	}
	
	public void  AddMultiplier ( int amount  ){
		
		// Adding 1 to 5 gives 6, which is stored but keeps the x5 texture on screen.
		currentMultiplier += amount;
		SetMultiplier(currentMultiplier);
		
	}
	
	public int GetMultiplierAmount(){
		
		return currentMultiplier;
	}

}
