/*
 * Sets up a level from the saved "currentLevel" value: it works out how many enemies the level
 * needs, picks one of two enemy packs, spawns the first wave and moves the player to a
 * level-specific marker. Each time the wave counter reaches 13, the same pack is spawned again and
 * the radar markers are rebuilt.
 */
using UnityEngine;
using EasyRoads3D;
using System;
public class GameController : MonoBehaviour {
 
	public static int enemyDeathCounter;
    public static int waveIndexCounter;
	public static int enemiesShouldDie;
	public static float playerHealthBarWidth;
    GameObject[] enemiesPackToLoad;
	int enemiesGenerated;
	int generatedInThisWave;
	
	//		Prefabs
	public GameObject player;
	public GameObject playerRadarScript;

	public GameObject[] playerPosition;
	public GameObject[] enemyPackToInstantiate01;
	public GameObject[] enemyPackToInstantiate02;
	private GameObject[] spawnThisEnemyPack;
	public GameObject minimap;
	public GameObject bgmusic;
	
	//		Awake is called after all objects are initialized so you can safely speak to other objects or query them using eg. Camera.main.
	void Awake(){
		PlayerPrefs.SetInt("music",1);
		PlayerPrefs.SetInt("soundfx",1);
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 
	}


	
	//		Initial Condition

	
	void Start()
	{
		enemyDeathCounter = 0;
        waveIndexCounter = 0;
		enemiesGenerated = 0;
		generatedInThisWave = 0;
		// Level 1 needs 5 kills; level L needs 5 + 2(L-1) + 1, so level 3 needs 10.
		enemiesShouldDie = PlayerPrefs.GetInt("currentLevel") == 1 ? 5:5 + 2 * (PlayerPrefs.GetInt("currentLevel")-1) + 1;
		playerHealthBarWidth = 250.0f;
		// Even levels use the second pack and odd levels use the first.
		if(PlayerPrefs.GetInt("currentLevel")%2 == 0)
		{
			spawnThisEnemyPack = enemyPackToInstantiate02;
		}
		else
		{
			spawnThisEnemyPack = enemyPackToInstantiate01;
		}

        spawnEnemies(spawnThisEnemyPack);

		
		// Player spawn
		if(PlayerPrefs.GetInt ("currentLevel")-1 > 10)
		{
			player.transform.position = playerPosition[PlayerPrefs.GetInt ("currentLevel")-11].transform.position;
		}
		else
		{
			player.transform.position = playerPosition[PlayerPrefs.GetInt ("currentLevel")-1].transform.position;
		}

		// The markers are removed five seconds after the player has been placed on one.
		Invoke("destroyPositionsAfterAllocation",5);
	}



	
	void destroyPositionsAfterAllocation (){
		
		foreach(var pos in playerPosition){
			Destroy(pos);
		}
	}


	
	//		Frame by frame update
	
	
	void Update () {
		if(Time.frameCount % 30 == 0){
			System.GC.Collect();
		}
		//		All Layers Completed
		if(waveIndexCounter == 13)
		{
			waveIndexCounter = 0;
			spawnEnemies(spawnThisEnemyPack);

			var r = playerRadarScript.GetComponent<Radar>();
			r.DestroypreviousRadarPrefabs();
			r.CreateRadarPrefabs();
		}
	}

    /// <summary>
    /// Spawns only the enemies still owed. For example, with 10 needed and a pack of 8, the first
    /// call spawns all 8 and a later call spawns 2. The running total is updated on the last index,
    /// so an empty pack changes nothing.
    /// </summary>
    void spawnEnemies(GameObject[] enemies)
    {
        for (int i = 0; i < enemies.Length; i++)
        {
            if (i + 1 <= enemiesShouldDie - enemiesGenerated)
            {
                Instantiate(enemies[i]);

                generatedInThisWave++;
            }
            if (i + 1 == enemies.Length)
            {
                enemiesGenerated = enemiesGenerated + generatedInThisWave;
                generatedInThisWave = 0;
            }
        }
    }

}
