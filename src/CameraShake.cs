using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	/// <summary>
	/// Static: one magnitude shared by every camera, raised by each call and dying away each frame.
	/// </summary>
	private static float magnitude;
	private Vector3 restPosition;
	
	public static void IncreaseMagnitude(float amount){
		magnitude += amount;
	}
	
	public void Start(){
		restPosition = transform.localPosition;
	}
	
	public void Update(){
		// The camera is thrown off its rest by up to a hundredth of a unit per point of magnitude.
		Vector3 offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * (magnitude * 0.01f);
		transform.localPosition = restPosition + offset;
		magnitude *= 0.95f;
	}
}
