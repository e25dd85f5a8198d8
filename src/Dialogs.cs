/// <summary>
/// Serializable wrapper that holds an array of Dialog records and no other state.
/// </summary>
[System.Serializable]
public class Dialogs
{
    public Dialog[] dialogs;
}
