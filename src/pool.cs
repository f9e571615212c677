/*
 * Object pool shared through a static dictionary of inactive objects keyed by object name. Get
 * reuses the oldest stored object or loads and instantiates a new one, and Return deactivates an
 * object and files it under its name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pool : MonoBehaviour
{
    public static Dictionary<string, ArrayList> dic = new Dictionary<string, ArrayList>() { };
    public  int score;
    public static pool instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public GameObject Get(string type, Vector3 position, Quaternion rotation)
    {
      
        // Unity names instantiated copies "<name>(Clone)", so an object made by Get("enemy") is
        // named "enemy(Clone)" and Return files it under the key Get looks up.
        string key = type + "(Clone)";
        if (dic.ContainsKey(key) && dic[key].Count > 0)
        {
            ArrayList arr = dic[key];
            GameObject go = (GameObject)arr[0];
            arr.RemoveAt(0);
            go.SetActive(true);
            go.transform.position = position;
            go.transform.rotation = rotation;
             return go;
        }

        // New objects come from Resources.Load, so type must be a prefab path under a Resources
        // folder.
        return (GameObject)Instantiate(Resources.Load(type), position, rotation);
    }

    public GameObject Return(GameObject go)
    {
        string key = go.name;
        if (dic.ContainsKey(key))
            dic[key].Add(go);
        else
        {
            dic[key] = new ArrayList() { go };
        }
        go.SetActive(false);

        return go;
    }

     public void Destroy()
    {
        dic.Clear();
    }

}
