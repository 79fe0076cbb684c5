using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour 
{
	public static int score;
	Text text;
	int highscoreValue;

	// Use this for initialization
	void Start () {
		text = GetComponent <Text> ();
		// A missing key reads as 0.
		highscoreValue = PlayerPrefs.GetInt ("Player Score");
		score = 0;
	}
	
	// Update is called once per frame
	void Update () {
		text.text = "Score: " + score;
		// The best score is written every frame this holds; highscoreValue itself does not change.
		if(PlayerHealth.isDead || PhaseManager.phaseCounter == 15)
		{
			if(score > highscoreValue)
			{
				PlayerPrefs.SetInt("Player Score", score);
			}
		}
	}
}
