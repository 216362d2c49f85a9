/*
 * Moves the glove rig to follow a moving touch, holds it at z 5 and no lower than yLimit, then
 * turns both gloves toward glovesTarget and keeps only their z rotation. Start first sets the
 * gloves' local height from the isGloveCentered option chosen in the menu.
 */
using UnityEngine;

public class GloveControls : MonoBehaviour {
	
	public float yLimit;
	public Transform gloveLeft;
	public Transform gloveRight;
	public Transform glovesTarget;
	private Transform t;
	
	
	public void  Awake (){
		t = transform;
	}
	
	public void Start(){
		
		// The centered height is the lower of the two fixed local y values.
		if(OptionsManager.isGloveCentered == true)
		{
			SetLocalY(gloveLeft, -0.2821016f);
			SetLocalY(gloveRight, -0.2821016f);
		}else{
			SetLocalY(gloveLeft, 0.6935802f);
			SetLocalY(gloveRight, 0.6935802f);
		}
	}
	
	public void Update() {
        if(Input.touchCount > 0) {
  
				if (Input.GetTouch(0).phase == TouchPhase.Moved ){
					
					// The point comes from Input.mousePosition rather than the touch itself; z is
					// then forced to 5 in world space.
					t.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5.0f));
					Vector3 pos = t.position;
					pos.z = 5;
					t.position = pos;
					
					// Clamps from below only, so the gloves can never drop under yLimit.
					if(t.position.y < yLimit)
					{
						pos = t.position;
				    	pos.y = yLimit;
						t.position = pos;
					}
					
					//look at the ui
	  				gloveLeft.LookAt(glovesTarget, Vector3.forward);
	   				gloveRight.LookAt(glovesTarget, Vector3.forward);
				
					//stabilize the rotation of the gloves
					SetEulerX(gloveLeft, 0);
					SetEulerY(gloveLeft, 0);
					SetEulerX(gloveRight, 0);
					SetEulerY(gloveRight, 0);
				}
		}
	}
	
	private void SetLocalY(Transform target, float y)
	{
		Vector3 localPos = target.localPosition;
		localPos.y = y;
		target.localPosition = localPos;
	}
	
	/// <summary>
	/// rotation is a struct property, so the angles are changed on a copy and written back.
	/// </summary>
	private void SetEulerX(Transform target, float x)
	{
		Quaternion rot = target.rotation;
		Vector3 euler = rot.eulerAngles;
		euler.x = x;
		rot.eulerAngles = euler;
		target.rotation = rot;
	}
	
	private void SetEulerY(Transform target, float y)
	{
		Quaternion rot = target.rotation;
		Vector3 euler = rot.eulerAngles;
		euler.y = y;
		rot.eulerAngles = euler;
		target.rotation = rot;
	}


}
