/*
 * Picks a looping audio clip for the current mood state and starts it when playOnDestabilize is
 * set. It registers with the DestabilizerManager in Start and unregisters in OnDestroy, the same
 * lifecycle the other destabilizees use.
 */
using UnityEngine;

public class AudioDestabilizer : MonoBehaviour, Destabilizee
{
    public AudioSource audioSource;
    public AudioClip[] clips;
    public bool playOnDestabilize;

    public bool SetState(int state)
    {
        if (state >= 0 && state <= clips.Length-1)
        {
            // Returning false when this clip is already assigned keeps a repeated state, such as
            // the manager reapplying it every early frame, from restarting playback.
            if (audioSource.clip == clips[state])
            {
                return false;
            }
        
            audioSource.clip = clips[state];
            audioSource.loop = true;
            if (playOnDestabilize)
            {
                audioSource.Play();
            }

            return true;
        }
        return false;
    }

    void Start()
    {
        DestabilizerManager dm = FindObjectOfType<DestabilizerManager>();
        if (dm != null)
        {
            dm.RegisterDestabilizee(this);
        }
        else
        {
            Debug.LogError("Destabilizer not found");
        }

        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            Debug.LogError("No SpriteRenderer found in SpriteDestabilizer: " + gameObject.name);
        }

    }

    void OnDestroy()
    {
        {
            DestabilizerManager dm = FindObjectOfType<DestabilizerManager>();
            if (dm != null)
            {
                dm.UnRegisterDestabilizee(this);
            }
            else
            {
                Debug.LogError("Destabilizer not found while destroying Object");
            }
        }
    }
}
