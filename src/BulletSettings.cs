/*
 * Loads bullet descriptions from JSON into a static dictionary keyed by id, and can serialize them
 * back for logging. JsonHelper wraps arrays in an object with an Items field because JsonUtility
 * only handles objects at the top level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

    public static class JsonHelper
    {
        public static T[] FromJson<T>(string json)
        {
            Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
            return wrapper.Items;
        }

        public static string ToJson<T>(T[] array)
        {
            Wrapper<T> wrapper = new Wrapper<T>();
            wrapper.Items = array;
            return JsonUtility.ToJson(wrapper);
        }

        public static string ToJson<T>(T[] array, bool prettyPrint)
        {
            Wrapper<T> wrapper = new Wrapper<T>();
            wrapper.Items = array;
            return JsonUtility.ToJson(wrapper, prettyPrint);
        }

        /// <summary>
        /// The JSON must have the shape {"Items":[...]}, and the key must match the field name
        /// Items exactly.
        /// </summary>
        [System.Serializable]
        private class Wrapper<T>
        {
            public T[] Items;
        }
    }

    public class BulletSetings
    {
        public static Dictionary<int,Bullet> bulletList = new Dictionary<int, Bullet>();
        public static void CreateEmpty(string file)
        {
            bulletList.Clear();
        }

    public static void LoadSettings(string file, GameObject[] spriteObject)
    {

        // file holds JSON text, not a path. Dictionary.Add throws on an id that is already
        // present, including ids left over from an earlier load, so CreateEmpty must run before
        // loading again.
        BulletDesc[] arr = JsonHelper.FromJson<BulletDesc>(file);

        for (int i = 0; i < arr.Length; i++)
        {
            Bullet bullet = new Bullet();
            bullet.bulletDesc = arr[i];
            bulletList.Add(bullet.bulletDesc.id, bullet);
          
        }
    }

    public static void SaveSettings(int id)
    {
        BulletDesc[] arr = new BulletDesc[bulletList.Count];
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = bulletList[i].bulletDesc;
        }
        // The serialized text is only written to the Unity log.
        string jsoned = JsonHelper.ToJson(arr);
        Debug.Log(jsoned);
    }
    }
