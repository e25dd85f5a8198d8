/*
 * Holds the world's mood as an integer state and pushes it to every registered Destabilizee. Start
 * takes the starting state from a surviving SceneLoadData if one exists. Update then throws dice
 * every diceThrowIntervall seconds, skipping throws while the player is in a dialog. A successful
 * throw steps the state to the next value modulo numberOfStates, plays a transition sound and
 * calls SetState on each destabilizee.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DestabilizerManager : MonoBehaviour
{
    /// <summary>
    /// Compared against Random.Range(0, 100), which yields 0 to 99, so this works as a percent
    /// chance per throw: a value of 30 passes on 30 of the 100 outcomes.
    /// </summary>
    [Tooltip("how likely is the world to change")]
    public float flakyness;
    public int numberOfStates;

    private int currentState = 1;//Mood Down means "bad"
    private int previousState = 1;

    public float diceThrowIntervall;
    /// <summary>
    /// lastDiceTimestamp starts at zero, so the first throw happens on the first frame after the
    /// initial window.
    /// </summary>
    float lastDiceTimestamp;
    float sceneStartTimestamp;



    [Space]
    private List<Destabilizee> destabilizees = new List<Destabilizee>();

    [Space]
    public AudioClip clipDOWNtoUP;
    public AudioClip clipUPtoDOWN;
    AudioSource audioSource;

    PlayerCharacter pc;

    // Start is called before the first frame update
    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        sceneStartTimestamp = Time.time;

        pc = FindObjectOfType<PlayerCharacter>();

        SceneLoadData sceneLoadData = FindObjectOfType<SceneLoadData>();
        if (sceneLoadData != null)
        {
            currentState = sceneLoadData.loadThisState;
            previousState = sceneLoadData.loadThisState;
        }
        DoChange();
    }

    void Update()
    {
        // Until diceThrowIntervall seconds have passed since this scene started, the state is
        // reapplied every frame. Destabilizees that register in their own Start after this one
        // still get the mood, and no dice are thrown yet.
        if (Time.time - sceneStartTimestamp < diceThrowIntervall)
        {
            Debug.Log("firstStateChange");
            DoChange();
            return;
        }

        if (Time.time - lastDiceTimestamp > diceThrowIntervall)
        {
            ThrowDices();
        }
    }

    void ThrowDices()
    {
        if (pc != null)
        {
            if (pc.isInDialog)
            {
                return;
            }
        }

        Debug.Log("Throwing Dice, current Mood: " + currentState);
        lastDiceTimestamp = Time.time;

        if (Random.Range(0, 100) < flakyness)
        {
            currentState++;
            // With numberOfStates 2 and state 1, the state becomes 2 % 2 = 0; from 0 it becomes 1.
            currentState = currentState % numberOfStates;
            if (currentState != previousState)
            {
                PlayChangeAudio();
                DoChange();
                previousState = currentState;
            }

        }
        Debug.Log("mood after dices: " + currentState);

    }

    void DoChange()
    {
            
        Debug.Log("STATE CHANGE");


        foreach (Destabilizee destabilizee in destabilizees)
        {
            destabilizee.SetState(currentState);
        }
    }
    void PlayChangeAudio()
    {
        if (currentState == 0)//Mood wechsel von   1 -> 0
        {
            audioSource.pitch = 2;
            audioSource.clip = clipUPtoDOWN;
            audioSource.PlayOneShot(clipUPtoDOWN);
        }
        else//mood wechsel von 0 -> 1
        {
            audioSource.pitch = 1;
            audioSource.clip = clipDOWNtoUP;
            audioSource.PlayOneShot(clipDOWNtoUP);

        }
    }

    public void RegisterDestabilizee(Destabilizee destablilizee)
    {
        destabilizees.Add(destablilizee);
    }
    public void UnRegisterDestabilizee(Destabilizee destablilizee)
    {
        destabilizees.Remove(destablilizee);
    }

    public int GetCurrentMood()
    {
        return currentState;
    }
}
