/*
 * Each frame, copies the value of the slider on this object into the volume of the Main Camera's
 * audio source.
 */
using UnityEngine;

public class VolumeView : MonoBehaviour {

    public AudioSource music;

    void Start()
    {
        music = GameObject.Find("Main Camera").GetComponent<AudioSource>();
    }
    
    void Update()
    {
        music.volume = this.GetComponent<UnityEngine.UI.Slider>().value;//调整系统声音
    }
}
