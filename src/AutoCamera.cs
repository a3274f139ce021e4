/*
 * Centres the main camera on fon when the scene starts and exposes fon's BoxCollider2D, both for
 * touch tests and as the area in which other scripts pick random points.
 */
using UnityEngine;

public class AutoCamera : MonoBehaviour {
    public GameObject fon;
    public bool isContaint(Collider2D colider)
    {
        return fon.GetComponent<BoxCollider2D>().IsTouching(colider);
    }
    public Bounds getBounds()
    {
        return fon.GetComponent<BoxCollider2D>().bounds;
    }
	void Start () {
        Screen.SetResolution(1280, 800, true);
        Camera.main.transform.position = new Vector3(fon.transform.position.x, fon.transform.position.y, -2);
    }
    
}
