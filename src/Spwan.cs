/*
 * Enemy spawner: each frame it adds elapsed time and takes one enemy of its prefab type from the
 * pool per spawnTime interval, and every 20 seconds ACC shortens that interval. Normal and hard
 * enemies wait for later waves, read from the WaveModel behind the LevelLabel object.
 */
using UnityEngine;

public class Spwan : MonoBehaviour
{
    float timer;
   
    public float spawnTime;
    public GameObject enemyPrefab;
    EnemyControl mControl;
    Transform EnemyList;
    WaveCommand wavecommand;

    void Start()
    {

        EnemyList = GameObject.Find("Enemy").transform;
        mControl = enemyPrefab.GetComponent<EnemyControl>();
        wavecommand = GameObject.Find("LevelLabel").GetComponent<WaveCommand>();
        InvokeRepeating("ACC", 20.0f, 20.0f);

        timer = 0.0f;
    }

    void Update()
    {
        timer += Time.deltaTime;

        if (timer >= spawnTime)
        {
            // Subtracting keeps the overshoot, so a 2 s interval reached at 2.3 s starts the next
            // count at 0.3 s.
            timer = timer - spawnTime;
            SpawnEnemy();
        }

    }
    void SpawnEnemy()
    {
        if (mControl.mType == EnemyType.normal && wavecommand.wavemodel.Wave < 2) return;
        if (mControl.mType == EnemyType.hard && wavecommand.wavemodel.Wave < 3) return;
        GameObject temp = pool.instance.Get(enemyPrefab.name, base.transform.position, base.transform.rotation);
        temp.transform.SetParent(EnemyList);
    }

    void ACC()
    {
        if (gameObject.name == "hardpool")
        {
            // A step off the interval, 0.4 s here and 0.1 s below, stopping at one step so that it
            // never reaches 0.
            spawnTime = System.Math.Max(spawnTime - 0.4f, 0.4f);
        }
        else
        {
            spawnTime = System.Math.Max(spawnTime - 0.1f, 0.1f);
        }
    }
}

/// <summary>
/// Holds the current wave number checked by SpawnEnemy.
/// </summary>
public class WaveModel
{
    public int Wave { get; set; }
}
