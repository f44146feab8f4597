/*
 * Spawns a random zombie prefab at this spawner's position when asked, at most once every three
 * seconds per spawner.
 */
using System;
using UnityEngine;
using Object = System.Object;

public class ZombieSpawner : MonoBehaviour
{

    private int counter;
    private float timer = 3f;

    void Start()
    {
        counter = 0;
    }

    void Update()
    {
       timer -= Time.deltaTime;
    }



    private enum ZombieType
    {
        strong = 0,
        fat = 1,
        regular = 2,
       
    }
    
    public void SpawnZombie()
    {
        // The timer counts down in Update and is reset to 3 by Spawn, so requests within three
        // seconds of the last spawn are dropped.
        if (timer < 0)
        {
            Spawn();
        }
    }

    public void Spawn()
    {
        // Range with int arguments excludes the upper bound, so values 0 to 2 map to the enum
        // names; for example 1 gives Zombie_fat.
        int typeIndex = UnityEngine.Random.Range(0, 3);

        string prefabName = "Zombie_" + (ZombieType)typeIndex;

        Instantiate(Resources.Load("Prefab/Zombie_live/" + prefabName),
            transform.position, Quaternion.identity);
        counter++;
        timer = 3f;
        // TPSA_AI_Eyes checks this shared counter against the wave quota.
        TPSA_AI_Eyes.counter ++;
      
    }



}
