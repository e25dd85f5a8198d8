/*
 * Turns the Light on this object on or off according to stateMap, indexed by the mood state the
 * DestabilizerManager passes in. It registers with the manager in Start and unregisters in
 * OnDestroy.
 */
using UnityEngine;

public class LightDestabilizer : MonoBehaviour, Destabilizee
{

    Light light;
    public bool[] stateMap;
    // Start is called before the first frame update
    void Start()
    {
        light = GetComponent<Light>();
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
        // A state outside stateMap leaves the light as it is and returns false.
        if (state >= 0 && state <= stateMap.Length-1)
        {
            light.enabled = stateMap[state];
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
