/*
 * Holds one SelectScene reference and has no behaviour of its own.
 */
using UnityEngine;


public class SelectSceneControl : MonoBehaviour {
    public SelectScene SelectScene;
}
