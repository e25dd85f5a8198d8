/*
 * Enables or disables the post-processing volume on this object for each mood state, using
 * stateMap to look up the enabled flag for a state index. Registration with the
 * DestabilizerManager happens in Start and is undone in OnDestroy.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class PpvDestabilizer : MonoBehaviour, Destabilizee
{
    PostProcessVolume ppv;
    public bool[] stateMap;
    // Start is called before the first frame update
    void Start()
    {
        ppv = GetComponent<PostProcessVolume>();
        DestabilizerManager dm = FindObjectOfType<DestabilizerManager>();
        if (dm != null)
        {
            dm.RegisterDestabilizee(this);
        }
        else
        {
            Debug.LogError("Destabilizer not found");
        }
    }
    public bool SetState(int state)
    {
        // With stateMap {true, false}, state 0 enables the volume, state 1 disables it, and state
        // 2 changes nothing and returns false.
        if (state >= 0 && state <= stateMap.Length - 1)
        {
            ppv.enabled = stateMap[state];
            return true;
        }

        return false;
    }

    void OnDestroy()
    {
        DestabilizerManager dm = FindObjectOfType<DestabilizerManager>();
        if (dm != null)
        {
            dm.UnRegisterDestabilizee(this);
        }
        else
        {
            Debug.LogError("Destabilizer not found on Destroy");
        }
    }
}
