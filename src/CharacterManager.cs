/*
 * Keeps the hero selection. Each method activates one of three hero objects and sets the matching
 * static flag, so only one flag is true; other scripts such as the camera read these flags later.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {
	
	public static bool charA = false;
	/// <summary>
	/// These are false until Start runs, which selects the second hero.
	/// </summary>
	public static bool charB;
	public static bool charC;
	public GameObject heroA, heroB, heroC;

	// Use this for initialization
	void Start () {
		heroA.SetActive (false);
		heroB.SetActive (true);
		heroC.SetActive (false);

		charA = false;
		charB = true;
		charC = false;
	}

	public void CharacterA()
	{
		heroA.SetActive (true);
		heroB.SetActive (false);
		heroC.SetActive (false);

		charA = true;
		charB = false;
		charC = false;
	}

	public void CharacterB()
	{
		heroA.SetActive (false);
		heroB.SetActive (true);
		heroC.SetActive (false);
		
		charA = false;
		charB = true;
		charC = false;
	}

	public void CharacterC()
	{
		heroA.SetActive (false);
		heroB.SetActive (false);
		heroC.SetActive (true);

		charA = false;
		charB = false;
		charC = true;
	}
}
