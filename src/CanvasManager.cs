/*
 * Switches the menu between the main, character selection and credits canvases, leaving exactly
 * one active. The canvases are found by name in Start, so the switch methods must run after it.
 */
using UnityEngine;

public class CanvasManager : MonoBehaviour 
{
	GameObject mainGUI, characterGUI, creditsGUI;
	public GameObject cMarcus,cNatalia,cTabitha;

	// Use this for initialization
	void Start () {
		mainGUI = GameObject.Find ("Main-Canvas");
		characterGUI = GameObject.Find ("Character-Canvas");
		creditsGUI = GameObject.Find ("Credits-Canvas");
		
		mainGUI.SetActive (true);
		characterGUI.SetActive (false);
		creditsGUI.SetActive (false);
	}
	

	public void SwitchHero()
	{
		characterGUI.SetActive (true);
		mainGUI.SetActive (false);
		creditsGUI.SetActive (false);
	}

	/// <summary>
	/// Going back to the main menu also resets the selection to the second hero (cMarcus shown,
	/// charB set), matching CharacterManager's default.
	/// </summary>
	public void SwitchMainGUI()
	{
		mainGUI.SetActive (true);
		characterGUI.SetActive (false);
		creditsGUI.SetActive (false);
		cNatalia.SetActive (false);
		cMarcus.SetActive (true);
		cTabitha.SetActive (false);
		CharacterManager.charA = false;
		CharacterManager.charB = true;
		CharacterManager.charC = false;

	}

	public void SwitchCreditsGUI()
	{
		creditsGUI.SetActive (true);
		mainGUI.SetActive (false);
		characterGUI.SetActive (false);
	}
}
