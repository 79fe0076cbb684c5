/*
 * Spawns a boss at a random spawn point every spawnTime seconds, starting after one interval. It
 * spawns only while the player lives and the shared boss count is under limitSpawns, and each
 * spawn switches the camera to boss music.
 */
using UnityEngine;

public class BossSpawn : MonoBehaviour {

	public PlayerHealth playerHealth;       
	public GameObject boss;            
	public float spawnTime = 35f;            
	public GameObject mainCharacter;
	public Transform[] spawnPoints;         
	/// <summary>
	/// Static, so it outlives a scene load; SceneInit resets it to zero.
	/// </summary>
	public static int bossCounter = 0;
	public int limitSpawns;
	
	
	void Start ()
	{
		mainCharacter = GameObject.FindGameObjectWithTag ("Player");
		Debug.Log ("Main Character: " + mainCharacter.name);
		playerHealth = mainCharacter.GetComponent <PlayerHealth> ();
		InvokeRepeating ("BSpawn", spawnTime, spawnTime);
	}
	
	
	void BSpawn ()
	{
		Debug.Log("Aqui si entra");
		if(playerHealth.currentHealth <= 0f)
		{
			return;
		}
		
		int spawnPointIndex = Random.Range (0, spawnPoints.Length);
		if(bossCounter <limitSpawns)
		{
			
			Instantiate (boss, spawnPoints[spawnPointIndex].position, 
			             spawnPoints[spawnPointIndex].rotation);
			bossCounter++;
			AudioManagerCamera.isBossRoom = true;
		}
		
	}
}
