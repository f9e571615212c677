/*
 * Drives a loading bar for one asynchronous scene load at a time: LoadNextScence starts the load
 * with activation held back, and Update eases the slider up one percent per frame and lets the
 * scene activate once the bar reaches 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScenceHelper : MonoBehaviour {

    AsyncOperation asyn;
    
    public static LoadScenceHelper instance;
    UISlider slider;

    private int current;

    void Awake()
    {
        instance = this;
        
    }
	
	// Update is called once per frame
	void Update () {

        if (asyn == null)
            return;
        int temp = 0;
        // With activation blocked, Unity's load progress stops at 0.9, so reaching it counts as
        // 100; a progress of 0.45 shows as 45.
        if (asyn.progress < 0.9f)
        {
            temp = (int)(asyn.progress * 100);
        }
        else
        {
            temp = 100;
        }

        if (current < temp)
        {
            current += 1;
        }

         slider.value = current / 100.0f;

        if (current == 100)
        {
            asyn.allowSceneActivation = true;
        }
  
            if (asyn.isDone)
            {
                // Once the load finishes, unused assets are released and the helper object hides
                // itself.
                asyn = null;
                System.GC.Collect();
                Resources.UnloadUnusedAssets();
                this.gameObject.SetActive(false);
            }
    }

    public void LoadNextScence(string SceneName)
    {

        if (slider == null)
        {
            slider = GameObject.Find("LoadSlider").GetComponent<UISlider>();
        }
        StartCoroutine(LoadScence(SceneName));
        current = 0; 
    }
   
    IEnumerator LoadScence(string name)
    {
        asyn = SceneManager.LoadSceneAsync(name);
        asyn.allowSceneActivation = false;
        yield return asyn;
    }
}
