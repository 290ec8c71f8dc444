/*
 * Each press of the Menu action flips mute on the attached AudioSource. isPlaying tracks the state
 * and starts as true, so the first press mutes the sound and the next press unmutes it.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioSource audioSource;
    private PlayerControls _controls;
    bool isPlaying = true;
    
    

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        _controls = new PlayerControls();
        _controls.Menu.Menu.performed += ctx => SwitchOffOrOn();
    }

    void OnEnable(){
        _controls.Enable(); // Activer les contrôles
    }

    void OnDisable(){
        _controls.Disable();
    }

    void SwitchOffOrOn(){
        if(isPlaying){
            audioSource.mute = true;
            isPlaying = false;
        }
        else{
            audioSource.mute = false;
            isPlaying = true;
        }
    }
}
