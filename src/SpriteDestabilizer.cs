/*
 * Replaces the SpriteRenderer's sprite with the entry for the current mood state. It registers
 * with the DestabilizerManager in Start, which then calls SetState on every state change.
 * OnDestroy unregisters it so no calls reach a destroyed object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteDestabilizer : MonoBehaviour, Destabilizee
{
    public Sprite[] sprites;
    SpriteRenderer sRenderer;
    public bool SetState(int state)
    {
        // Out-of-range states, including negatives and any state when sprites is empty, leave the
        // sprite unchanged and return false.
        if (state >= 0 && state <= sprites.Length-1)
        {
            sRenderer.sprite = sprites[state];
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

        sRenderer = GetComponent<SpriteRenderer>();
        
        if (sRenderer == null)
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
