using UnityEngine;

public class FollowTarget : MonoBehaviour {
	
	public Transform target;
	
	/// <summary>
	/// Keeps this object under the target on x and z, at its own height. With no target it stays.
	/// </summary>
	public void Update(){
		if(target == null)
		{
			return;
		}
		Vector3 pos = transform.position;
		pos.x = target.position.x;
		pos.z = target.position.z;
		transform.position = pos;
	}
}
