/// <summary>
/// Serializable record for one answer: its text, two alternative next ids and an awarded item id.
/// </summary>
[System.Serializable]
public class DialogData
{
    public string answer;
    public string next_id_with_item;
    public string next_id_without_item;

    public string awarded_item_id;
}
