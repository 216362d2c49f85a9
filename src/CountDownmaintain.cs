/*
 * Holds a static countdown value starting at 5, shared by every instance; Start does nothing.
 */
using UnityEngine;


public class CountDownmaintain : MonoBehaviour {
	
	public static int countDown=5;
	
	void Start () 
	{
		
	}
}
