/*
 * Shows one dialog line and up to three answer buttons, and passes the pressed button's index to
 * the callback given with the latest Say. Start wires the first three child buttons, including
 * inactive ones, to the fixed indices 0, 1 and 2.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DialogGui : MonoBehaviour
{
    public delegate void DialogButtonPressed(int btnNr);

    Button[] buttons;
    public TextMeshProUGUI textarea;

    DialogButtonPressed onButtonPressed;


    void Start()
    {
        buttons = GetComponentsInChildren<Button>(true);
        buttons[0].onClick.AddListener(delegate { OnButtonclicked(0); });
        buttons[1].onClick.AddListener(delegate { OnButtonclicked(1); });
        buttons[2].onClick.AddListener(delegate { OnButtonclicked(2); });
    }

    private void Update()
    {
        // Escape triggers a DialogGameObject found among this object's children, if there is one.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            DialogGameObject dgo = GetComponentInChildren<DialogGameObject>();
            if (dgo != null)
            {
                dgo.ManualTrigger();
            }
        }
    }

    public void SetNPCColor(Color color)
    {
        textarea.color = color;
    }

    public void Say(string playerTalking, string[] content, DialogButtonPressed callback)
    {
        // Everything is hidden first, so a Say with fewer answers leaves no old buttons visible,
        // and "dialog_ending" leaves the whole panel hidden.
        textarea.gameObject.SetActive(false);

        foreach (Button btn in buttons)
        {
            btn.gameObject.SetActive(false);
        }


        if (playerTalking == "dialog_ending")
        {
            return;
        }

        if (playerTalking != "")
        {
         
            textarea.gameObject.SetActive(true);
            textarea.text = playerTalking;
        }

        // Answers beyond the button count are dropped; with two answers, only buttons 0 and 1 are
        // shown.
        for (int i = 0; i < buttons.Length && i < content.Length; i++)
        {
            buttons[i].gameObject
                .GetComponentInChildren<TextMeshProUGUI>(true).text = content[i];
            buttons[i].gameObject.SetActive(true);
        }

        onButtonPressed = callback;
    }

    void OnButtonclicked(int btnNr)
    {

        Debug.Log("button " + btnNr + " clicked");
        if (onButtonPressed != null)
        {
            onButtonPressed.Invoke(btnNr);
        }
    }

}
