/*
 * Holds audio clips and toggles sound: soundoff and soundon disable or enable the AudioSource on
 * RccCam, and hornsounds plays hornsound through Horn's AudioSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public GameObject Horn;
    public AudioClip hornsound;
    public AudioClip PauseSound;
    public AudioClip ButtonSound;
    public GameObject RccCam;
    LevelManage Lm;
	// Use this for initialization
	void Start ()
    {
        Lm = FindObjectOfType<LevelManage>();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    public void soundoff()
    {
        RccCam.GetComponent<AudioSource>().enabled = false;
    }
    public void soundon()
    {
        RccCam.GetComponent<AudioSource>().enabled = true;
    }

    
    public void hornsounds()
    {
        
        // PlayOneShot lets repeated horn presses overlap instead of restarting the clip.
        Horn.GetComponent<AudioSource>().PlayOneShot(hornsound);


    }
}
