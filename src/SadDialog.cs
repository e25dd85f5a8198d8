using UnityEngine;

/// <summary>
/// Serializable so JsonUtility can fill its public fields.
/// </summary>
[System.Serializable]
public class SadDialog
{
    //defines the struct for the deserializtion but not that one from JSONReader
    public string   question_a;
    public string   question_b;
    public string   question_c;
}
