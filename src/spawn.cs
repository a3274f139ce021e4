using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns copies of one enemy prefab at its own position on a fixed-step timer, limited by count,
/// and tracks the copies still alive so a wave can tell when they are gone. A wave controller sets
/// enemyID, count and SecondToSpawn, then calls createWave to fetch the prefab and On to start. On
/// spawns one enemy at once, and FixedUpdate spawns another every SecondToSpawn seconds.
/// </summary>
public class spawn : MonoBehaviour{

	public float SecondToSpawn;
	private float time;
	public int enemyID;

	[HideInInspector]
	[TooltipAttribute("ID-1")]
	public GameObject enemy;
	public bool isStart;

	public WaveController wc;
    public GameObject oldObject;

	public List<GameObject> undObject = new List<GameObject>();

	public bool randSpawn = true;

	/// <summary>
	/// This is the number of spawns left; when it reaches exactly 0, the component is disabled,
	/// which stops FixedUpdate.
	/// </summary>
	public int count = 1;

	public void On(){
		isStart = true;
		spawnNewEnemy ();
	}

	void Start(){
		time = 0;
        enemy = WaveControllers.getInstanceSafe().enemys[enemyID];
	}
    public void createWave()
    {
        time = 0;
        enemy = WaveControllers.getInstanceSafe().enemys[enemyID];
    }
	void OnDrawGizmos(){

	}
	void OnDrawGizmosSelected(){
		Color old = Gizmos.color;
		Gizmos.color = new Color (0, 0, 1, 0.25f);
		Gizmos.DrawCube (transform.position+((new Vector3 (0.6f, -2.6f))/2), new Vector3(0.6f, 2.6f));
		Gizmos.color = old;

	}

	public bool getRemove(){

		// Unity's overloaded == treats destroyed objects as null, so killed enemies drop out of
		// the list here.
		undObject.RemoveAll ((item) => item ==null);

		return (undObject.Count == 0);
	}

	public void FixedUpdate(){

		if (oldObject != null && count<=-1) {
			return;
		}

		if (!isStart)
			return;
		time += Time.fixedDeltaTime;

		if (time >= SecondToSpawn) {
			spawnNewEnemy ();
		}
	}

	void spawnNewEnemy(){
        GameObject child = Instantiate(enemy);
        // Multiplies the prefab's scale by this spawner's world scale.
        child.transform.localScale = new Vector3(child.transform.localScale.x * transform.lossyScale.x, child.transform.localScale.y * transform.lossyScale.y);
        print(transform.lossyScale.x);
        // The prefab's own position acts as an offset from the spawner.
        child.transform.position = transform.position + child.transform.position;
        if (randSpawn){
            // A float argument selects the inclusive float overload, so the offset runs from -2 to
            // 3 times the vertical scale.
            child.transform.position += new Vector3(0, Random.Range(-2, 3 * transform.lossyScale.y));
        }
        child.transform.SetParent(transform);
		oldObject = child;
		count--;
		if (count == 0)
			this.enabled = false;
		
		time = 0;
		undObject.Add (child);


	}

}
