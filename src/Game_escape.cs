/*
 * Quits the application half a second after Escape is pressed, gated by a flag that is set true
 * before Update runs.
 */
using UnityEngine;

public class Game_escape : MonoBehaviour {

    private bool check;

    public Game_escape()
    {
        this.check = true;
    }

	// Use this for initialization
	void Awake () {
	
	}

	void Start () {
        this.check = true;
	}
	
	// Update is called once per frame
	void Update () {

                if (Input.GetKey(KeyCode.Escape) && this.check)
                {
                    // GetKey stays true every frame while the key is held, so a quit call is
                    // scheduled on each of those frames.
                    Invoke("ExitFromGame", 0.5f);
                }
                
                
	}

    void ExitFromGame()
    {
        Application.Quit();
    }

}
