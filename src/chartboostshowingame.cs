/*
 * Both Unity callbacks are empty, so the component does nothing when attached.
 */
using UnityEngine;

public class chartboostshowingame : MonoBehaviour
{
	public void Awake()
    {
    }
	
	public void Start()
	{
	}
}
