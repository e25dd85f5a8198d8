/// <summary>
/// Serializable plain data for one dialog entry: string fields plus an array of possible answers.
/// </summary>
[System.Serializable]
public class Dialog
{
    public string mood;
    public string stage;
    public string id;
    public string awarded_key_id;
    public string awarded_item_id;
    public string needed_item_id;
    public string player_talking;
    public DialogData[] answers;
}
