using UnityEngine;
using UnityEngine.UI;

public class HighscoreManager : MonoBehaviour {

	Text text;
	int highscore;

	// Use this for initialization
	void Start () {
		text = GetComponent <Text> ();
		// Read once at start; 0 if no score has been saved.
		highscore = PlayerPrefs.GetInt("Player Score");
	}
	
	// Update is called once per frame
	void Update () {
		text.text = highscore.ToString();
	}
}
