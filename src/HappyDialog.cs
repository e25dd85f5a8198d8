/*
 * Holds three question strings in a serializable class.
 */
using UnityEngine;

[System.Serializable]
public class HappyDialog
{
    public string question_a;
    public string question_b;
    public string question_c;
    
}
