/*
 * Supplies dialog lines with answer options per choice, plus required and cleared keys.
 */
using UnityEngine;

public interface IDialogData
{
    (string dialogLine,string[] answerList) GetNextDialog(int choice);

    string getRequiredKey();
    string getClearedKey();
}
