/*
 * Holds the player's mana. AddMana and RemoveMana change it at once, and Update later caps it at
 * 100 when above startingMana and raises it to 0 when negative. While below 100, manaRate points
 * return every two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMana : MonoBehaviour
{
	public int currentMana;
	public Slider manaSlider;

	public int startingMana = 100;
	public int manaRate = 2;
	
	public float timer = 2f;

	void Start ()
	{
		currentMana = startingMana;
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer -= Time.deltaTime;

		// Clamping waits for Update, so right after a change the value can sit outside the range;
		// for example, 95 plus 10 reads 105 until the next frame.
		if(currentMana > startingMana)
		{
			currentMana = 100;
			manaSlider.value = currentMana;
		}
		if(currentMana < 0)
		{
			currentMana = 0;
			manaSlider.value = currentMana;
		}

		if(currentMana < 100 && timer <= 0) 
		{
			ProgressiveRestore();
		}
	}
	
	
	public void AddMana (int manaAmount)
	{	
		currentMana += manaAmount;
		manaSlider.value = currentMana;
	}

	public void RemoveMana (int manaAmount)
	{	
		currentMana -= manaAmount;
		manaSlider.value = currentMana;
	}
		
	void ProgressiveRestore ()
	{
		currentMana += manaRate;
		manaSlider.value = currentMana;
		timer = 2f;
	}
}
