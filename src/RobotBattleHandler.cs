/*
 * Runs a robot-battle intro cutscene and then spawns the first wave of enemies. Start launches
 * HandlerCutScene, which turns off the live environment and traffic and switches on a second group
 * of props partway through. After the cutscene it spawns enemies through ManageEnemies and hands
 * control back to play. SelectSpawnPositions must run before SpawnEnemy, because spawning reads
 * the count and indices it writes. It also keeps the previous wave's positions so that a new wave
 * avoids them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RobotBattleHandler : MonoBehaviour
{
    public delegate void EnemiesCount(int count);
    public delegate void ShowObjective();

    public static event EnemiesCount SetEnemiesToKill;
    public static event ShowObjective ShowLevelObjective;


    public GameObject enemyPrefab;
    public GameObject[] spawnPositions;
    public int minimumEnemiesToSpawn;
    public int maximumEnemiesToSpawn;
    public int[] lastSpawnPosition;
    /// <summary>
    /// Because this starts at 1, the first selection compares new picks against
    /// lastSpawnPosition[0] only.
    /// </summary>
    private int lastEnemiesCount = 1;  //initially one enemy is present
    public int numberOfEnemiesToSpawn;
    public int[] newPositions;
    private bool positionMatched;
    public GameObject cutScene;

    //cut scene
    public float group2ActiveTime;
    public float cutSceneLength;
    public GameObject[] group2Objects;
    public GameObject liveEnvironment;
    public GameObject traffic;
    

    
    void Start()
    {
        
        StartCoroutine(HandlerCutScene());
    }

    void SelectSpawnPositions()
	{
        // Integer Random.Range excludes the upper bound, so a min of 2 and a max of 5 give 2, 3 or
        // 4 enemies. newPositions and lastSpawnPosition must each hold at least max minus one
        // entries.
        numberOfEnemiesToSpawn = Random.Range(minimumEnemiesToSpawn, maximumEnemiesToSpawn);
        for (int i = 0; i < numberOfEnemiesToSpawn; i++)
		{
            newPositions[i] = Random.Range(0, spawnPositions.Length);

            positionMatched = true;
            // Slot i is re-rolled until it differs from every position the previous wave used.
            while (positionMatched)
            {
                for (int j = 0; j < lastEnemiesCount; j++)
                {
                    if (newPositions[i] == lastSpawnPosition[j])
                    {
                        positionMatched = true;
                        newPositions[i] = Random.Range(0, spawnPositions.Length);
                        break;
                    }
                    else
                        positionMatched = false;
                }
            }
        }
        // This wave's picks become the positions to avoid on the next call.
        for (int i = 0; i < numberOfEnemiesToSpawn; i++)
		{
            lastSpawnPosition[i] = newPositions[i];
		}
        lastEnemiesCount = numberOfEnemiesToSpawn;

        // Listeners learn how many enemies this wave has before any of them is spawned.
        if(SetEnemiesToKill != null)
             SetEnemiesToKill(numberOfEnemiesToSpawn);

    }

    void SpawnEnemy()
	{
        for (int i = 0; i < numberOfEnemiesToSpawn; i++)
		{
            Instantiate(enemyPrefab, spawnPositions[newPositions[i]].transform.position, spawnPositions[newPositions[i]].transform.rotation);
		}
	}

	/// <summary>
	/// Public entry point for a wave: it picks positions first and then instantiates one
	/// enemyPrefab at each picked spawn point's position and rotation.
	/// </summary>
	public void ManageEnemies()
	{
        SelectSpawnPositions();
        SpawnEnemy();
    }

    IEnumerator HandlerCutScene()
	{
        SoundManager.instance.SetCutScene3(true);
        liveEnvironment.SetActive(false);
        traffic.SetActive(false);
        // The two waits add up, since the second starts after the first. With group2ActiveTime 3
        // and cutSceneLength 7, enemies spawn 10 seconds in.
        yield return new WaitForSeconds(group2ActiveTime);
		for (int i = 0; i < group2Objects.Length; i++)
		{
            group2Objects[i].SetActive(true);
        }

        yield return new WaitForSeconds(cutSceneLength);
        // Enemies are spawned, and SetEnemiesToKill reports their count, before the cutscene
        // object is hidden and the objective is shown.
        ManageEnemies();
        cutScene.SetActive(false);
        if(ShowLevelObjective != null)
             ShowLevelObjective();

        liveEnvironment.SetActive(true);
        traffic.SetActive(true);
        SoundManager.instance.SetCutScene3(false);
    }

}
