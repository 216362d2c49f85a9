/*
 * Keeps the running score, shows it in this object's TextMesh and shows the last gain with its
 * multiplier in gainedScoreText.
 */
using UnityEngine;

public class ScoreController : MonoBehaviour {
	
	public int scoreMultiplier;
	private int currentScore;
	public TextMesh gainedScoreText;
	
	private TextMesh textMesh;
	
	public void  Awake (){
		textMesh = (TextMesh)gameObject.GetComponent(typeof(TextMesh) );
	}
	
	
	public void  AddScore ( int amount  ){
		// A multiplier of 0 counts as 1, so a save still scores.
		int score = scoreMultiplier != 0 ? amount * scoreMultiplier : amount;
		currentScore += score;
		textMesh.text = currentScore.ToString();
		
		// With amount 50 and multiplier 3 this reads "+150 ( x3 )"; a multiplier of 0 shows x0
		// even though the gain used 1.
		gainedScoreText.text = "+" + score.ToString() + " ( x" + scoreMultiplier.ToString()+ " )";
	}
	
	public int GetScore(){
	 return currentScore;	
	}
}
