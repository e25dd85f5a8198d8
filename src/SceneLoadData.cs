using UnityEngine;

//this script is added to every after scene in the game hierarchie, therfore we can easyly switch scenes in different levels and save the state via PlayerPref.int
public class SceneLoadData : MonoBehaviour
{
    /// <summary>
    /// State index read when switching scenes.
    /// </summary>
    public int loadThisState;
}
