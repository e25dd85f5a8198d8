/*
 * Handles the main menu buttons. The first two start GameScene with a starting mood chosen from
 * their label, the third cycles through credit texts, and the fourth quits. Start keeps the
 * SceneLoadData object alive across the scene load, so DestabilizerManager can read loadThisState
 * there.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class ButtonScript : MonoBehaviour
{

    public Button btn1;
    public Button btn2;
    public Button btn3;
    private Button btn4;
    [Space]
    public SceneLoadData sceneLoadData;
    private SceneManager sm;
    public string[] credits;
    private int creditNr = 0;

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(sceneLoadData);
        DontDestroyOnLoad(sceneLoadData.gameObject);
    }
    public void OnFirstButtonPressed()
    {
        Debug.Log("First button");

        string text = btn1.GetComponentInChildren<TextMeshProUGUI>().text;

        LoadIfWurst(text);
    }
    public void OnSecondButtonPressed()
    {
        Debug.Log("Second Button");

        string text = btn2.GetComponentInChildren<TextMeshProUGUI>().text;

        LoadIfWurst(text);
    }
    public void ThirdButtonPressed()
    {
        creditNr++;
        // With three credits, creditNr runs 1, 2, 0, 1 on successive presses, so the first press
        // already shows the second entry.
        creditNr = creditNr % credits.Length;;
        btn3.GetComponentInChildren<TextMeshProUGUI>().text = credits[creditNr];
    }

    public void FourthButtonPressed()
    {
        Debug.Log("quit button pressed");
        Application.Quit();
    }


    void LoadIfWurst(string s)
    {
        // A label containing "Wurst" starts the game in state 0, and any other label starts it in
        // state 1.
        if (s.Contains("Wurst"))
        {
            sceneLoadData.loadThisState = 0;
            SceneManager.LoadScene("GameScene");
        }
        else
        {
            sceneLoadData.loadThisState = 1;
            SceneManager.LoadScene("GameScene");
        }
    }
}
