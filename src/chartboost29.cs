using UnityEngine;


/// <summary>
/// Both callbacks are empty, so this component does nothing at runtime.
/// </summary>
public class chartboost29 : MonoBehaviour {

	
	// Use this for initialization
	void Awake () {
		
	}
	
	void Start () {
	}
}
