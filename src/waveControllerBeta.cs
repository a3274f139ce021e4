using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds enemy waves for the current level from a JSON asset and runs them one after another.
/// Start sizes the wave array from the level's entry and builds the first wave. WaveLoadedNext
/// turns each enemy entry of the next wave into a new spawn child at pointToSpawn and queues that
/// wave. Update starts the head of the queue. When the running wave reports no spawning left,
/// Update removes it, builds and starts the next one, and once the queue is empty calls active and
/// clears start.
/// </summary>
public class waveControllerBeta : WaveController
{

    SubWaves spawnOn;

    public Transform pointToSpawn;

    public TextAsset asset;

    public int maxWaves;

    JSONObject jo;

    public Waves wave;
    /// <summary>
    /// This is the index of the next wave to build, not of the one running.
    /// </summary>
    public int currentWave = 0;

    List<SubWaves> subWaves = new List<SubWaves>();

    // Use this for initialization
    void Start () {
        jo = new JSONObject(asset.text);
        wave = new Waves();
        wave.waves = new SubWaves[jo[PlayerPrefs.GetInt("level")].Count];
        WaveLoadedNext ();
    }

    public void WaveLoadedNext(){

        // Past the last wave nothing more is queued, so the queue drains and Update ends the run.
        if (currentWave >= wave.waves.Length)
            return;

        wave.waves[currentWave] = new SubWaves();
            wave.waves[currentWave].setJson(jo[PlayerPrefs.GetInt("level")][currentWave]);


        for (int j = 0; j < wave.waves[currentWave].oneEnemy.Length; j++)
        {
            GameObject child = new GameObject();
            spawn _spawn = child.AddComponent<spawn>();


            _spawn.enemyID = (int)wave.waves[currentWave].oneEnemy[j].enemyID;
            _spawn.count = wave.waves[currentWave].oneEnemy[j].count;
            _spawn.SecondToSpawn = wave.waves[currentWave].oneEnemy[j].secondToSpawn;
            _spawn.wc = this;
            _spawn.createWave();

            child.transform.position = pointToSpawn.position;
            child.transform.SetParent(transform);
            // Scale is reset after parenting, so each spawner's lossyScale equals this
            // controller's world scale.
            child.transform.localScale = Vector3.one;

            wave.waves[currentWave].spawns.Add(_spawn);

        }

        subWaves.Add(wave.waves[currentWave]);
        currentWave++;
    }
	
	// Update is called once per frame
	void Update () {
        
        if (!start)
        {
            if (subWaves.Count == 0)
                return;
            spawnOn = subWaves[0];
            subWaves[0].On ();
			start = true;
            return;
        } else
        {

            // The argument is true only when no CoinsSystem object is left in the scene.
            if (spawnOn.noSpawn(FindObjectsOfType<CoinsSystem>().Length == 0))
            {
                subWaves.Remove(spawnOn);
                WaveLoadedNext();

                if (subWaves.Count != 0)
                {
					subWaves[0].On ();
                    spawnOn = subWaves[0];

                }
            }
        }

        if (subWaves.Count == 0)
        {
            active();
            start = false;
        }
    }
}
