/*
 * Holds the player's keys and items as duplicate-free string lists, playing audioClip when a new
 * entry is added, and tracks winning. Each AddNewKeyToPlayer call checks whether every string in
 * winningConditionKeys is held. The first time that is true, the time is recorded, and from six
 * seconds later Update calls ManualTrigger on endDialogObject's DialogGameObject on each frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCharacter : MonoBehaviour
{
    private List<string> inventoryList = new List<string>();
    private List<string> keyList = new List<string>();
    public bool isInDialog = false;
    private AudioSource audioSource;
    public AudioClip audioClip;
    private bool wonTheGame = false;
    private float winningtimestamp;
    public string[] winningConditionKeys;
    public GameObject endDialogObject;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (wonTheGame == true)
        {
            if (Time.time > winningtimestamp + 6f)
            {
                if (endDialogObject != null)
                {
                    var comp = endDialogObject.GetComponent<DialogGameObject>();
                    if (comp != null)
                    {
                        comp.ManualTrigger();
                    }
                }
                

            }

        }
    }

    /// <summary>
    /// The win check below runs even when the key was already held.
    /// </summary>
    public void AddNewKeyToPlayer(string keyID)
    {
        if (keyList.Contains(keyID) == false)
        {
            keyList.Add(keyID);
            if (audioSource != null && audioClip != null)
            {
                audioSource.PlayOneShot(audioClip);
            }
        }

        Debug.Log("*** ADDED KEY TO PLAYER ***");
        Debug.Log("added: " + keyID);
        foreach (string s in keyList)
        {
            Debug.Log(" - " + s);
        }
        Debug.Log("*** END LIST ***");

        // With an empty winningConditionKeys, allCond stays true and the first key added wins.
        bool allCond = true;
        foreach (string s in winningConditionKeys)
        {
            if (keyList.Contains(s) == false)
            {
                allCond = false;
            }
        }

        // The wonTheGame guard keeps the first win's timestamp, so later keys don't delay the end
        // dialog.
        if (allCond == true && wonTheGame == false)
        {
            winningtimestamp = Time.time;
            wonTheGame = allCond;
        }

    }

    /// <summary>
    /// ToArray returns a new array, so callers cannot change the stored list through it.
    /// </summary>
    public string[] GetKeyList()
    {
        return keyList.ToArray();
    }

    public void AddNewItemToPlayer(string itemID)
    {
        Debug.Log("*** ADDED ITEM TO PLAYER ***");
        Debug.Log("added: " + itemID);
        foreach (string s in inventoryList)
        {
            Debug.Log(" - " + s);
        }
        Debug.Log("*** END LIST ***");

        // The item ID "quit" asks the application to quit, and the ID is still added to the
        // inventory below.
        if (itemID == "quit")
        {
            Debug.Log("APPLICATION QUIT");

            Application.Quit();
        }
        if (inventoryList.Contains(itemID) == false)
        {
            inventoryList.Add(itemID);
            if (audioSource != null && audioClip != null)
            {
                audioSource.PlayOneShot(audioClip);
            }
        }
    }

    public string[] GetInventoryList()
    {
        return inventoryList.ToArray();
    }

    public bool HasKey(string key)
    {
        return keyList.Contains(key);
    }

}
