/*
 * Unity component whose Awake and Start callbacks are both empty, so it does nothing.
 */
using UnityEngine;

public class ChartBoostCallScript : MonoBehaviour
{
	void Awake()
	{
	}

	void Start()
	{
	}	
}
