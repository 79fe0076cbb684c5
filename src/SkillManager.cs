/*
 * Stores the chosen attack index in MarcusMovement's shared static field.
 */
using UnityEngine;

public class SkillManager : MonoBehaviour 
{
	public void AttackSelect (int selection)
	{
		MarcusMovement.attackSelection = selection;
	}
}
