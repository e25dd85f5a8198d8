/*
 * Runs an NPC conversation from the JSONReader components on the same object, each treated as one
 * dialog stage. A trigger entry or ManualTrigger picks the first stage whose cleared key the
 * player lacks and whose required key the player holds. It shows that stage's first line through
 * DialogGui and flags the player as in a dialog. Button presses then step through the stage until
 * it yields "dialog_ending". Before Start runs, dialogDatas is null and a trigger does nothing.
 */
using UnityEngine;

[RequireComponent(typeof(JSONReader))]
public class DialogGameObject : MonoBehaviour
{
    IDialogData[] dialogDatas;
    IDialogData currentDialogStageData;

    DialogGui gui;
    PlayerCharacter pc;
    public AnimToggler animToggler;

    public Color dialogColor;


    void Start()
    {
        pc = FindObjectOfType<PlayerCharacter>();
        dialogDatas = gameObject.GetComponents<JSONReader>();
        gui = FindObjectOfType<DialogGui>();
    }

    public void ManualTrigger()
    {
        DoTriggerLogic();
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        DoTriggerLogic();
    }

    private void DoTriggerLogic()
    {
        Debug.Log("trigger");

        if (dialogDatas == null)
        {
            return;
        }

        // Stages are checked in component order, so when several are open the earliest one wins.
        // With none open, any running dialog is ended.
        currentDialogStageData = FindNextMatchingDialogStage(-1);
        if (currentDialogStageData != null)
        {
            var contents = currentDialogStageData.GetNextDialog(-1);
            gui.Say(contents.dialogLine, contents.answerList, OnDialogButtonPressed);
            BeginDialog();
        }
        else
        {
            EndDialog();
        }

    }

    public void OnDialogButtonPressed(int buttonNumber)
    {
        if (dialogDatas != null)
        {

            var contents = currentDialogStageData.GetNextDialog(buttonNumber);
            gui.Say(contents.dialogLine, contents.answerList, OnDialogButtonPressed);
            if (contents.dialogLine == "dialog_ending")
            {
                EndDialog();
            }
        }
    }

    private IDialogData FindNextMatchingDialogStage(int choice)
    {
        foreach (IDialogData stage in dialogDatas)
        {
            bool cleared = isCleared(stage.getClearedKey());
            bool requirementMet = isRequirementMet(stage.getRequiredKey());

            if (!cleared && requirementMet) {
                return stage;
            }

        }
        return null;
    }

    private bool isCleared(string key)
    {
        // An empty cleared key means the stage never counts as cleared, while an empty required
        // key below means the stage has no requirement.
        if(key == null || key == "")
        {
            return false;
        }
        return pc.HasKey(key);
    }


    private bool isRequirementMet(string key)
    {
        if (key == null || key == "")
        {
            return true;
        }
        return pc.HasKey(key);
    }

    private void EndDialog()
    {
        pc.isInDialog = false;
        if (animToggler != null)
        {
            animToggler.SetIsTalking(false);
        }
    }
    
    private void BeginDialog()
    {
        gui.SetNPCColor(dialogColor);
        pc.isInDialog = true;
        if (animToggler != null)
        {
            animToggler.SetIsTalking(true);
        }
    }
}
