/*
 * Plays a looping sound on the attached AudioSource at half volume, unmuted while the Move action
 * is performed and muted again when it is canceled.
 */
using UnityEngine;

public class AudioControler : MonoBehaviour
{
    private AudioSource audioSource;
    private PlayerControls _controls;

    void Awake()
    {
        _controls = new PlayerControls();
        _controls.Player.Move.performed += ctx => PathsOn();
        _controls.Player.Move.canceled += ctx => PathsOff();
        audioSource = GetComponent<AudioSource>();
        // Playback starts at once but muted, so movement input only toggles mute and never
        // restarts the clip.
        audioSource.Play();
        audioSource.mute =true;
        audioSource.loop = true;
        audioSource.volume = 0.5f;
        
    }

    void OnEnable()
    {
        _controls.Enable(); // Activer les contrôles
        
        
    }

    void OnDisable()
    {
        _controls.Disable();
    }

    private void PathsOn(){
        audioSource.mute = false;
        
    }
    private void PathsOff(){
        audioSource.mute = true;
    }
}
