/*
 * After a one-second pause, additively loads the scene named by statsSystem.Inst.currentScene,
 * waits for it to finish, and only then unloads the empty scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PRELOAD : MonoBehaviour {
    public EnabledScript enabledImage;
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        AsyncOperation oper = SceneManager.LoadSceneAsync(statsSystem.Inst.currentScene, LoadSceneMode.Additive);

        yield return new WaitWhile(() => !oper.isDone);


        SceneManager.UnloadSceneAsync("empty");
    }
}
