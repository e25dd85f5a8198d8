using UnityEngine;


//json Reader für Ghosthunt
public class JSONReader : MonoBehaviour, IDialogData
{
    //Daten in einem Struct vorrätig halten
    public struct MyDialogData {
        /// <summary>
        /// One flattened dialog node; mood together with id identifies it, so the same id may
        /// appear once per mood.
        /// </summary>
        public string       mood;
        public string       stage;
        public string       id;
        public string       awarded_key_id;
        public string       needed_item_id;
        public string       awarded_item_id;
        public string       player_talking;
        public MyAnswerData[] myAnswerData;
    }

    /// <summary>
    /// Each answer carries two successor ids; which one is taken depends on whether the player
    /// holds the node's needed item.
    /// </summary>
    public struct MyAnswerData
    {
        public string        answer;
        public string        next_id_with_item;
        public string        next_id_without_item;
        public string        awarded_item_id;
    }
    //variable to display dialogs on screen top-let
    string                  dialogOnScreen = "";

    public TextAsset jsonFile;
    private bool debugJSONOutput = false;

    [HideInInspector]
    private MyDialogData[]  myDialogData;

    /// <summary>
    /// currentDialogID and currentStage are written but not read here; flow is driven by
    /// indexOfCurrentDialogID and nextDialogID.
    /// </summary>
    private string          currentDialogID         = "start";
    private string          nextDialogID            = "start";
    private string          currentStage            = "stage_1";
    private bool            firstStartOfDialog      = true;
    /// <summary>
    /// These hold the fields of the node last shown, so the next call knows which item gates the
    /// chosen answer.
    /// </summary>
    private string          neededItem              = "null";
    private string          awardedItem             = "null";
    private string          awardedKey              = "null";
    /// <summary>
    /// Any lookup that finds no node for the current mood and id lands here, and every later call
    /// keeps returning the defaults until a restart.
    /// </summary>
    private int             indexOfCurrentDialogID  = -1;   // -1 = END OF DIALOG

    private bool            itemIsInInventory       = false;

    private string[]        inventoryList;
    
    
    //Trigger to change ghost place
    private string          currentMoodString       = "";
    /// <summary>
    /// Compared on every call; a change of mood restarts the conversation at the new mood's "start"
    /// node.
    /// </summary>
    private int             lastMood;
    public string           clearedKey;
    public string           requiredKey;

    //get game-manager-script
    DestabilizerManager     dsManager;
    PlayerCharacter         playerCharacter;

    /// <summary>
    /// Both FindObjectOfType results are used without a null check, so a DestabilizerManager and a
    /// PlayerCharacter must exist in the scene before this runs.
    /// </summary>
    void Start()
    {
        //wird benut um zu entscheiden wie viel energie die geist hat um frishke und zufriedene dialoge zu führen
        dsManager = FindObjectOfType<DestabilizerManager>();
        
         //entscheidet welchen dialog der spieler bekommen muss, auf basis von gegejtationene items und schlüsseln
        playerCharacter = FindObjectOfType<PlayerCharacter>();

        // writes if mood is happy or sad
        if (debugJSONOutput)
        {
            Debug.Log(dsManager.GetCurrentMood());
        }

        //unsere von json gelesene daten in einer klasse unser eigenen erstellten klasse speichern
        Dialogs dialogs = JsonUtility.FromJson<Dialogs>(jsonFile.text);
        // Copies into structs so lookups need no reference to the deserialized classes; array
        // order follows the JSON order, and the first match wins in getIndexOfDialogWithID.
        myDialogData = new MyDialogData[dialogs.dialogs.Length];

        //extrahieren alle daten aus datenklasse und in eine neue datenklasse speichern, dialogtext in die variable auf panel anchor schreiben
        var element_ID = 0;
        foreach (Dialog dialog in dialogs.dialogs) {
            myDialogData[element_ID].mood               = dialog.mood;
            myDialogData[element_ID].stage              = dialog.stage;
            myDialogData[element_ID].id                 = dialog.id;
            myDialogData[element_ID].awarded_key_id     = dialog.awarded_key_id;
            myDialogData[element_ID].needed_item_id     = dialog.needed_item_id;
            myDialogData[element_ID].awarded_item_id    = dialog.awarded_item_id;
            myDialogData[element_ID].player_talking     = dialog.player_talking;

            if (debugJSONOutput)
            {
                Debug.Log(
                        "Mood:  " + dialog.mood +
                        " / "
                        + "Stage: " + dialog.stage +
                        " / "
                        + "ID: " + dialog.id +
                        " / "
                        + "Needed Item: " + dialog.needed_item_id +
                        " / "
                        + "Awarded Item: " + dialog.awarded_item_id +
                        " / "
                        + "Player talking: " + dialog.player_talking +
                        " \n"
                      );
            }
            
            dialogOnScreen = dialogOnScreen + "Mood:  " + dialog.mood + "\nStage: " + dialog.stage + "\nID: " + dialog.id + "\nNeeded Item: "+ dialog.needed_item_id + "\nAwarded Item: "+ dialog.awarded_item_id + "\nPlayer tlking: " + dialog.player_talking + "\n";
            
            if (debugJSONOutput)
            {
                Debug.Log(dialog.answers.Length);
            }
            // A node with no "answers" array would throw here, so every node in the JSON needs
            // one, even if empty.
            myDialogData[element_ID].myAnswerData = new MyAnswerData[dialog.answers.Length];
            var answer_ID = 0;
            foreach (DialogData answer in dialog.answers) {
                myDialogData[element_ID].myAnswerData[answer_ID].answer                     = answer.answer;
                myDialogData[element_ID].myAnswerData[answer_ID].next_id_with_item          = answer.next_id_with_item;
                myDialogData[element_ID].myAnswerData[answer_ID].next_id_without_item       = answer.next_id_without_item;
                myDialogData[element_ID].myAnswerData[answer_ID].awarded_item_id            = answer.awarded_item_id;
                
                var answerNumber = answer_ID;
                if (debugJSONOutput)
                {
                    Debug.Log("Answer " + answerNumber + ": " + answer.answer + "\n" +
                        "Next ID with Item " + answer.next_id_with_item + "\n" +
                        "Next ID without Item " + answer.next_id_without_item + "\n" +
                        "Awarded Item " + answer.awarded_item_id + "\n"
                        );
                }
                answerNumber++;
                
                dialogOnScreen = dialogOnScreen + "Answer " + answerNumber + ": " + answer.answer + "\n" +
                        "Next ID with Item " + answer.next_id_with_item + "\n" +
                        "Next ID without Item " + answer.next_id_without_item + "\n" +
                        "Awarded Item " + answer.awarded_item_id + "\n";

                answer_ID++;
            }
            dialogOnScreen = dialogOnScreen + "\n\n";
            element_ID++;
        }

        // Seeds the mood comparison so the first GetNextDialog call does not count as a mood
        // change.
        lastMood = dsManager.GetCurrentMood();
    }

    void printDialogDataStructure()
    {
        //Ausgabe der strukturierten Daten auf Konsole
        for (var elementNodeCounter = 0; elementNodeCounter < myDialogData.Length; elementNodeCounter++)
        {
            if (debugJSONOutput)
            {
                Debug.Log("ID -> " + myDialogData[elementNodeCounter].id);
            }

            for (var answerDataCounter = 0; answerDataCounter < myDialogData[elementNodeCounter].myAnswerData.Length; answerDataCounter++)
            {
                if (debugJSONOutput)
                {
                    Debug.Log("Beispielantwort -> " + myDialogData[elementNodeCounter].myAnswerData[answerDataCounter].answer);
                }
            }
        }
    }

    /// <summary>
    /// Returns the ghost's line and the answer labels for it. choice -1 restarts at the mood's
    /// "start" node; otherwise it indexes the previous node's answers and must be in range, or the
    /// array access throws.
    /// </summary>
    public (string, string[]) GetNextDialog(int choice) {
        
        // Returned unchanged when no node is found, together with "...".
        string[] answerStringArray  = {"emptyString"}; //default emptyString if answerData.length == 0
        string dialog               = "...";
        int answerDataLength;

        //get the current mood of the ghost from other script
        var currentMood = dsManager.GetCurrentMood(); //kann wrsch. 1 und 0 auflösen durch dsManager.GetCurrentMood(). weglasssen

        if (choice == -1)
        {
            firstStartOfDialog = true;
        }

        // Any mood value other than 1 maps to "sad", so the JSON only needs "happy" and "sad"
        // nodes.
        if (currentMood == 1)
        {
            currentMoodString = "happy";
        }
        else
        {
            currentMoodString = "sad";
        }

        if(lastMood != currentMood)
        {
            firstStartOfDialog = true;
            lastMood = currentMood;
            if (debugJSONOutput)
            {
                Debug.Log("DEBUG: Mood changed -> startOfDialog of new Mood.");
            }
        }

        if (firstStartOfDialog == true)
        {
            indexOfCurrentDialogID = getIndexOfDialogWithID(currentMoodString, "start");
            if (debugJSONOutput)
            {
                Debug.Log("Mood indexOfCurrentDialogID -> " + indexOfCurrentDialogID);
            }
            firstStartOfDialog = false;

            if (indexOfCurrentDialogID != -1)
            {
                //updates current dialog with first element dialog
                dialog                      = myDialogData[indexOfCurrentDialogID].player_talking;

                //writes general content of dialog (common for all answers) to defined variables
                currentStage                = myDialogData[indexOfCurrentDialogID].stage;
                neededItem                  = myDialogData[indexOfCurrentDialogID].needed_item_id;
                awardedItem                 = myDialogData[indexOfCurrentDialogID].awarded_item_id;
                awardedKey                  = myDialogData[indexOfCurrentDialogID].awarded_key_id;

                // Only the empty string skips the award; a JSON value of "null" would still be
                // handed to the player.
                if (awardedItem != "")
                {
                    addNewItemToPlayer(awardedItem);
                }

                if (awardedKey != "")
                {
                    addNewKeyToPlayer(awardedKey);
                }

                //check if player has the needed item for next dialog
                if (doesPlayerHaveItem(neededItem))
                {
                    //found needed item
                    itemIsInInventory = true;
                }
                else
                {
                    //no posseing of needed item
                    itemIsInInventory = false;
                }
                //updates the answer string[]
                answerDataLength            = myDialogData[indexOfCurrentDialogID].myAnswerData.Length;
                // A node with no answers yields the single label "no_answers_defined" so callers
                // always get at least one entry.
                if (answerDataLength > 0)
                {
                    answerStringArray = new string[answerDataLength];
                    if (debugJSONOutput)
                    {
                        Debug.Log("answerDataLength -> " + answerDataLength);
                    }

                    for (var counter = 0; counter < answerDataLength; counter++)
                    {
                        answerStringArray[counter] = myDialogData[indexOfCurrentDialogID].myAnswerData[counter].answer;
                    }
                    if (debugJSONOutput)
                    {
                        Debug.Log("indexOfCurrentDialogID -> " + indexOfCurrentDialogID);
                    }
                }
                else
                {
                    answerStringArray = new string[1];
                    answerStringArray[0] = "no_answers_defined";
                }

                if (debugJSONOutput)
                {
                    Debug.Log("answerDataLength -> " + answerDataLength);

                    Debug.Log("GetNextDialog return string-> " + dialog);

                    Debug.Log("GetNextDialog return string[]->" + answerStringArray);
                
                }
                

                return (dialog, answerStringArray);
            }
            else
            {
                if (debugJSONOutput)
                {
                    Debug.Log("indexOfCurrentDialogID -> " + indexOfCurrentDialogID);
                }
            } 
            
        }
        else // alle weiteren dialoge, nachdem initialdialog, von nutzergewählten antwortmöglichkeiten gefolgt werden.
        {
            // The item check uses neededItem from the node shown last, not from the node being
            // moved to.
            if (indexOfCurrentDialogID != -1)
            {
                //hat der spieler die richtigen gegenstände für den dialognächsten?
                if (doesPlayerHaveItem(neededItem))
                {
                    //found needed item
                    itemIsInInventory   = true;
                }
                else
                {
                    //no posseing of needed item
                    itemIsInInventory   = false;
                }

                // Only reached when the mood changed on the same call, otherwise choice -1 already
                // set the restart path above.
                if (choice == -1) choice = 0;

                // Example: holding the needed item with choice 1 follows
                // answers[1].next_id_with_item.
                if (itemIsInInventory == true) // wenn der spieler den gegenstand hat, wähle den string „... with_item“ zu speichern in der entsprechenden variable aus
                {
                    nextDialogID        = myDialogData[indexOfCurrentDialogID].myAnswerData[choice].next_id_with_item;
                }
                else // andernfalls wähle den string „... without_item“ aus
                {
                    nextDialogID        = myDialogData[indexOfCurrentDialogID].myAnswerData[choice].next_id_without_item;
                }

                //wenn der fundierende dialog, den spieler mit einem gegenstand ermächtigt:
                //
                //wenn variable !"" dann add item to player, sonst nicht
                if(myDialogData[indexOfCurrentDialogID].myAnswerData[choice].awarded_item_id != "")
                {
                    addNewItemToPlayer(myDialogData[indexOfCurrentDialogID].myAnswerData[choice].awarded_item_id);
                }


                //update the index of the current Dialogdata
                indexOfCurrentDialogID = getIndexOfDialogWithID(currentMoodString, nextDialogID);
            } 
            
            //update the index of the current Dialogdata
            indexOfCurrentDialogID = getIndexOfDialogWithID(currentMoodString, nextDialogID);

            // Repeats the lookup with nextDialogID even after index was -1, which then reuses the
            // last successor id stored.
            if (indexOfCurrentDialogID != -1)
            //first line wird von deserialisierte datenklasse übernommen und unter dialog zugewiesen
            {
                dialog                      = myDialogData[indexOfCurrentDialogID].player_talking;
                currentStage                = myDialogData[indexOfCurrentDialogID].stage;
                neededItem                  = myDialogData[indexOfCurrentDialogID].needed_item_id;
                awardedItem                 = myDialogData[indexOfCurrentDialogID].awarded_item_id;
                awardedKey                  = myDialogData[indexOfCurrentDialogID].awarded_key_id;

                if (awardedItem != "")
                {
                    addNewItemToPlayer(awardedItem);
                }

                if (awardedKey != "")
                {
                    addNewKeyToPlayer(awardedKey);
                }

                answerDataLength            = myDialogData[indexOfCurrentDialogID].myAnswerData.Length;
                if (answerDataLength > 0)
                {
                    answerStringArray = new string[answerDataLength];
                    if (debugJSONOutput)
                    {
                        Debug.Log("answerDataLength -> " + answerDataLength);
                    }

                    for (var counter = 0; counter < answerDataLength; counter++)
                    {
                        answerStringArray[counter] = myDialogData[indexOfCurrentDialogID].myAnswerData[counter].answer;
                    }
                    if (debugJSONOutput)
                    {
                        Debug.Log("indexOfCurrentDialogID -> " + indexOfCurrentDialogID);
                    }
                }
                else
                {
                    answerStringArray = new string[1];
                    answerStringArray[0] = "no_answers_defined";
                }

                if (debugJSONOutput)
                {
                    Debug.Log("answerDataLength -> " + answerDataLength);

                    Debug.Log("GetNextDialog return string-> " + dialog);
                
                    Debug.Log("GetNextDialog return string[]->" + answerStringArray);
                
                }

                return(dialog, answerStringArray);
            }
            else
            {
                if (debugJSONOutput)
                {
                    Debug.Log("indexOfCurrentDialogID -> " + indexOfCurrentDialogID);
                }

                return (dialog, answerStringArray);
            }
        }

        //when index is not valide leave the method 
        if (indexOfCurrentDialogID == -1)
        {
            if (debugJSONOutput)
            {
                Debug.Log("indexOfCurrentDialogID -> -1");
            }

            return (dialog, answerStringArray);
        }
        else
        {
            return ("dialog_ending", answerStringArray);
        }   
    }

    //function get the data struct index of a dialog with specific id
    private int getIndexOfDialogWithID (string _currentMood, string _currentID)
    {
        //nicht mehr schön aber funktionell: entweder verschmelzen mit unserem struct oder unseren speicher immer auf 0 setzen oder...
        for (var counter = 0; counter < myDialogData.Length; counter++)
        {
            //COMPARE JOSN "GLOBAL" ID
            if ((myDialogData[counter].mood == _currentMood) && (myDialogData[counter].id == _currentID))
            {
                return counter;
            }
        }

        return -1;
    }

    //check if the player possesses the needed item for next dialog
    private bool doesPlayerHaveItem(string _itemNeeded)
    {
        // Plain string equality, so an item id must match the JSON spelling and case exactly.
        var itemKeyList = playerCharacter.GetInventoryList();

        foreach(var entry in itemKeyList)
        {
            if(entry == _itemNeeded)
                return true;
        }
        return false;
    }

    private void addNewItemToPlayer(string _itemName)
    {
        playerCharacter.AddNewItemToPlayer(_itemName);
    }
    private void addNewKeyToPlayer(string _key)
    {
        playerCharacter.AddNewKeyToPlayer(_key);
    }
    //get the keyItemList of the player
    private void getInventoryList()
    {
        inventoryList = playerCharacter.GetInventoryList();
    }


    //Get-functions for geist item and key -> used by game manager
    //non-const
    public string        getRequiredKey()                          { return requiredKey; }
    public string        getClearedKey()                           { return clearedKey;  }

}
