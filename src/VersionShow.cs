/*
 * Shows the application's version string in this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionShow : MonoBehaviour
{
   
    void Start()
    {
        GetComponent<Text>().text = Application.version;
    }
}
