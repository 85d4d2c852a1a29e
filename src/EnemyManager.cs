/*
 * Spawns enemy cars 3 s after the match starts, one per spawn point, with the count taken from the
 * static Difficulty settings.
 */
using System.Collections;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public Transform[] eneySpawnPos;
    public GameObject enemyPrefabs;
    private int level;

    private void Start()
    {
        // Tournament 1 gives one enemy and tournament 2 gives two. A quick match uses
        // Difficulty.level, which the menu slider sets to 1, 2 or 3. A tournament with any other
        // id leaves level at 0 and spawns none.
        if (Difficulty.tornament && Difficulty.tornamentId == 1)
        {
            level = 1;
        }
        else if (Difficulty.tornament && Difficulty.tornamentId == 2)
        {
            level = 2;
        }
        else
        {
            if (!Difficulty.tornament)
            {
                level = Difficulty.level;
            }
        }


        StartCoroutine(SpawnEnemies(level));
        
    }
    IEnumerator SpawnEnemies(int level)
    {
      
        yield return new WaitForSeconds(3);
        // eneySpawnPos needs at least level entries, since enemy i uses spawn point i.
        for (int i = 0; i < level; i++)
        {
            GameObject enemyObj = Instantiate(enemyPrefabs, eneySpawnPos[i].position, Quaternion.identity);
            // Tournament 2 enemies get speed 30 and acceleration 4 on their agent.
            if (Difficulty.tornament && Difficulty.tornamentId == 2)
            {
                enemyObj.GetComponent<NavMeshAgent>().speed = 30;
                enemyObj.GetComponent<NavMeshAgent>().acceleration = 4;
            }
         
        }
    }
}
