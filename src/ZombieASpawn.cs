/*
 * Spawns an enemy every spawnTime seconds near a random spawn point, offset by up to two units on
 * x and z. It spawns only while the player lives and the shared counter is under limitSpawns.
 */
using UnityEngine;

public class ZombieASpawn : MonoBehaviour 
{
	public PlayerHealth playerHealth;       
	public GameObject enemy;            
	public float spawnTime = 8f;            
	public GameObject mainCharacter;
	public Transform[] spawnPoints;         
	public static int spawnCounter = 0;
	public int limitSpawns;
	
	
	void Start ()
	{
		// Scheduled before the player lookup, but the first call comes after spawnTime seconds, so
		// playerHealth is set by then.
		InvokeRepeating ("Spawn", spawnTime, spawnTime);
		mainCharacter = GameObject.FindGameObjectWithTag ("Player");
		playerHealth = mainCharacter.GetComponent <PlayerHealth> ();
	}
	
	
	void Spawn ()

	{
		if(playerHealth.currentHealth <= 0f)
		{
			return;
		}
		
		int spawnPointIndex = Random.Range (0, spawnPoints.Length);
		if(spawnCounter < limitSpawns)
		{
			
			Instantiate (enemy, new Vector3(spawnPoints[spawnPointIndex].position.x + Random.Range(-2.0f,2.0f),
			                                spawnPoints[spawnPointIndex].position.y, 
			                                spawnPoints[spawnPointIndex].position.z + Random.Range(-2.0f,2.0f)), 
			             spawnPoints[spawnPointIndex].rotation);
			spawnCounter++;
		}
		
	}
}
