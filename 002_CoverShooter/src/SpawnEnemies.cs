/*
 * Spawns a match's enemies on the navmesh. StartBattle moves the player to a random navmesh point,
 * then a coroutine creates one random prefab per second, numberOfEnemies times. Each spawn point
 * is resampled until it lies farther than SpawnDistancemax from the stored player position, and
 * the enemy is placed enemieshight above it.
 */
using CoverShooter;

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class SpawnEnemies : MonoBehaviour
{
    public float enemieshight = 50;
    public float SpawnDistancemax=5;
    public float SpawnDistancemin = 5;
    public Transform[] spawnPosition;
    public GameObject[] EnemyPrefabs;
    public Transform MyPlayer;
    static SpawnEnemies instance;
    Transform enemy;
    Vector3 epos;
    /// <summary>
    /// Starts far away, so the distance test passes when the player's own point is picked, before
    /// myPlayerPos is set.
    /// </summary>
    Vector3 myPlayerPos = new Vector3(10000, 0, 0);
    float late;
    float distance;

    public float range= 10;
    public List<CharacterMotor> enemiesCM = new List<CharacterMotor>();

    bool RandomPoint(Vector3 center, float range, out Vector3 result)
    {
        for (int i = 0; i < 1000; i++)
        {
            NavMeshHit hit;
            // Picks a random point within range of the world origin and snaps it to the navmesh
            // within 350 units.
            if (NavMesh.SamplePosition(Random.insideUnitSphere * range, out hit, 350, NavMesh.AllAreas))
            {
                if (Vector3.Distance(myPlayerPos, hit.position)> SpawnDistancemax)
                { 
                    result = hit.position;
                    return true;
                }
            }

        }
        // After 1000 failed tries the caller skips this spawn.
        result = Vector3.zero;
        return false;
    }

    void SpawnEnemy(int id, bool aivsai,bool mode3)
    {
        Vector3 vec = new Vector3(0, enemieshight);
        Vector3 point;

        if (RandomPoint(this.transform.position, range, out point))
        {
            GameObject GO = Instantiate(EnemyPrefabs[Random.Range(0,EnemyPrefabs.Length)],point + vec, Quaternion.identity);

            GO.SetActive(true);
            // Side is set to the loop index, so each enemy gets a different Side value.
            GO.GetComponent<Actor>().Side = id;
        }
    }

    public void StartBattle()
    {
        Vector3 point;
        if (RandomPoint(this.transform.position, range, out point))
        {
            myPlayerPos = point;
            MyPlayer.position = myPlayerPos;
        }
        bool aivsai = PlayerPrefs.GetInt("aivsai", 1) == 1;

        StartCoroutine(InfinitySpawn(aivsai,false));
    }

    IEnumerator InfinitySpawn(bool ai,bool mod)
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < PlayerPrefs.GetInt("numberOfEnemies"); i++) 
        {
            yield return new WaitForSeconds(1f);       
            SpawnEnemy(i, ai,mod);   
        }

        yield return new WaitForSeconds(1f);
    }



}
