/*
 * Shows or hides the attack collider object on each frame according to the static isAttacking
 * flag, which Start sets to true.
 */
using UnityEngine;

public class EnemyAttackManager : MonoBehaviour {

	public GameObject AttackColider;
	public static bool isAttacking;

		
		 void Start()
		{
			isAttacking = true;
		}

		
		 void Update()
		{
				if (isAttacking == true)
					{
					AttackColider.SetActive(true);
					}
				else
					{
					AttackColider.SetActive(false);
				}
		
		}
		
}
