/*
 * Sets the text of the TextMeshProUGUI on this object to the string stateMap holds for the current
 * mood state. Like the other destabilizees, it registers with the DestabilizerManager in Start and
 * unregisters in OnDestroy.
 */
using UnityEngine;
using TMPro;

public class TextMeshProTextDestabilizer : MonoBehaviour, Destabilizee
{

    TextMeshProUGUI buttonText;
    public string[] stateMap;
    // Start is called before the first frame update
    void Start()
    {
        buttonText = GetComponent<TextMeshProUGUI>();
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
        // A state with no entry in stateMap keeps the current text and returns false.
        if (state >= 0 && state <= stateMap.Length - 1)
        {
            buttonText.text = stateMap[state];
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
