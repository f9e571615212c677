/*
 * Startgame reverses the alpha and position tweens on every cloud sprite, then a coroutine waits
 * 3.5 seconds before loading "Scence0". Endgame quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class start : MonoBehaviour {

    public GameObject clouds;

    void Awake()
    {
        
    }

    public void Startgame()
    {
        UISprite[] temp = clouds.GetComponentsInChildren<UISprite>();
        foreach (var item in temp)
        {
            item.GetComponent<TweenAlpha>().PlayReverse();
            item.GetComponent<TweenPosition>().PlayReverse();
        }
        StartCoroutine(UIStart());
    }

    public void Endgame()
    {
        Application.Quit();
    }

    IEnumerator UIStart()
    {
        // The wait gives the reversed tweens time to play before the scene changes.
        yield return new WaitForSeconds(3.5f);

        SceneManager.LoadScene("Scence0");
    }
}
