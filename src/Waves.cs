/*
 * Level waves as nested data that move to and from JSONObject: Waves holds SubWaves, and each
 * SubWaves holds OneEnemy entries giving an enemy kind, a count and a spawn delay. Both setJson
 * methods of the containers read children by position, while getJson writes every child under one
 * repeated key, "wave" or "Enemy", which that positional read accepts. SubWaves also keeps the
 * live spawn objects, and noSpawn prunes them and reports whether the wave is over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OneEnemy{
    [HeaderAttribute("ОПИСАНИЯ ВРАГА")]
    public Enemy enemyID;
    [TooltipAttribute("Количество врагов")]
    [Range(0, 100)]
    public int count;
    [Range(0, 10)]
    public float secondToSpawn = 1;
    public enum Enemy {ENEMY1, ENEMY2, MAGE, BOSS}

   
    public JSONObject getJson() {
        JSONObject j = new JSONObject();
        j.AddField("count", count);
        j.AddField("enemyID", (int) enemyID);
        j.AddField("secondToSpawn", secondToSpawn);
        return j;
    }
    public void setJson(JSONObject jo)
    {
        count = (int)jo["count"].i;
        enemyID = (Enemy)((int)jo["enemyID"].i);
        // When the field is absent, secondToSpawn keeps its current value, 1 for a new entry.
        jo.GetField(ref secondToSpawn, "secondToSpawn");
    }

}
public class SubWaves{
    [HeaderAttribute("ВРАГИ")]
    public OneEnemy[] oneEnemy;
    [HideInInspector]
    public List<spawn> spawns = new List<spawn>();


    public JSONObject getJson()
    {
        JSONObject finalJson = new JSONObject();
            for (int j = 0; j < oneEnemy.Length; j++)
            {
              finalJson.AddField("Enemy", oneEnemy[j].getJson());
            }
        return finalJson;
    }

    public void setJson(JSONObject jo)
    {
        oneEnemy = new OneEnemy[jo.Count];
        for (int j = 0; j < jo.Count; j++)
        {
            oneEnemy[j] = new OneEnemy();
            oneEnemy[j].setJson(jo[j]);
        }
    }
    public bool noSpawn(bool isRemove){
        for (int i = 0; i < spawns.Count; i++)
        {
            // A spawn goes when it is marked for removal and disabled, or when its count has
            // fallen to -1 or below; the loop stops after one removal, so two finished spawns need
            // two calls.
            if ((spawns[i].getRemove() && !spawns[i].enabled) || spawns[i].count <= -1)
            {
                spawns.Remove(spawns[i]);
                break;
            }
        }
		// The wave counts as over only when no spawns remain and the caller passes true.
		return (spawns.Count == 0) && isRemove;
	}

	public void On(){
		for (int i = 0; i < spawns.Count; i++) {
			spawns [i].On ();
		}
	}
}

public class Waves{
    [HeaderAttribute("ВОЛНЫ")]
    public SubWaves[] waves;

    public JSONObject getJson()
    {
        JSONObject jo = new JSONObject();
        for (int i = 0; i < waves.Length; i++) {
            jo.AddField("wave", waves[i].getJson());
        }
        return jo;
    }

    public void setJson(JSONObject jo)
    {
        waves = new SubWaves[jo.Count];
        for (int i = 0; i < jo.Count; i++)
        {
            waves[i] = new SubWaves();
            waves[i].setJson(jo[i]);
        }
    }
}
