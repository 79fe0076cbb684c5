/*
 * Resets the static game state in Awake, so each level starts fresh.
 */
using UnityEngine;

public class SceneInit : MonoBehaviour 
{

	void Awake()
	{
		PlayerHealth.isDead = false;
		ZombieASpawn.spawnCounter = 0;
		BossSpawn.bossCounter = 0;
		AudioManagerCamera.isBossRoom = false;
		PhaseManager.phaseCounter = 0;
	}
}
