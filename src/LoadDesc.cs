/*
 * Shows the stored descLocation text in this Text, or a fixed fallback when that key is unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadDesc : MonoBehaviour {

    void Start() {

        GetComponent<Text>().text = PlayerPrefs.GetString("descLocation", "Читерство чувствую я ");

    }
    void Update() {

    }
}
