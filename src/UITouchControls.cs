/*
 * Handles pause-menu buttons by casting a ray from rayCamera under the pointer while the mouse
 * button is down. Pause opens the menu and stops time, calling AdMediator.showInterstitial only on
 * the first pause; resume closes it and restores time; restart reloads this scene and menu loads
 * MenuScene.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITouchControls : MonoBehaviour {
	
	private Dictionary<string, string> APP_IDS = new Dictionary<string, string>();
	
	private Ray ray;
	private RaycastHit hit;
	
	public Camera rayCamera;
	
	public GameObject pauseMenu;
	
	public int firstload;
	
	public void Awake(){
	}
	
	// Update is called once per frame
	public void Update () {
		
		if(Input.GetMouseButton(0))
		{
			
			ray =rayCamera.ScreenPointToRay ( Input.mousePosition );
       
       		if(Physics.Raycast ( ray, out hit ))
       		{
       			switch(hit.collider.name)
       			{
       				case "PauseButton":
       					if(firstload == 0)
       					{
       						AdMediator.showInterstitial();
       					}
       					firstload ++;
       					pauseMenu.SetActiveRecursively(true);
       					Time.timeScale = 0;
       					break;
       				case "ResumeButton":
       					pauseMenu.SetActiveRecursively(false);
       					Time.timeScale = 1;
       					break;
       				case "RestartButton":
       					Application.LoadLevel(Application.loadedLevel);
       					// Time.timeScale is global and is not reset by a scene load, so it is set
       					// back to 1 here and for MenuButton.
       					Time.timeScale = 1;
       					break;
       				case "MenuButton":
       					Time.timeScale=1;
       					Application.LoadLevel("MenuScene");
       					break;

       			}
       		}
       	}
	}
}
