using UnityEngine;

/// <summary>
/// Holds inspector references only. Start does nothing.
/// </summary>
public class BulidBase : MonoBehaviour {
    public renderSpace renderCanvas;
    public GameObject mouseICON;
    // Use this for initialization
    void Start () {
    }

}
