using UnityEngine;
using System.Collections.Generic;

static public class Missions {

    // the max mission in the mission hierarchi
    public static int MaxMission;
    // the minimum mission number
	public static int MinMision;
    // each mission has a Mission file, if you dont pass that file you cant access the next mission
	public static Dictionary<int, MissionFile> Missions_list;

    //sets the missioninfo
	public static void LoadeMissionSettings(MissionFile Mission)
	{
		Debug.Log ("Mission file: " + Mission.Type);

		// These keys hand the mission to the quiz scene through PlayerPrefs. Question counting
		// restarts at 1 and -1 means no question is picked yet.
		PlayerPrefs.SetInt ("Type", Mission.Type);
		PlayerPrefs.SetInt ("QuestionNumber", 1);
		PlayerPrefs.SetInt ("QuestionToUse", -1);
		// The set length comes from the category size, not from the mission.
		PlayerPrefs.SetInt ("endofSet", StaticFunctions.GetNumberOfQuestionInSet(Mission.Type));
		// Correct is the mission's feedback flag: 1 shows right and wrong answers, 0 does not.
		PlayerPrefs.SetInt ("Correct", Mission.Correct);
        // if the mission is a test start the timer
		if (Mission.Type == 14) {
			// Category 14 is the final test. It alone starts the timer and sets the test flag.
			StaticFunctions.StartTimer ();
			StaticFunctions.FinalTestStarted = true;
		}
		
	}

    /// <summary>
    /// Initializes the <see cref="Missions"/> class.
    /// Initialize doctionary and missions
    /// </summary>
    static Missions()
    {
        // num of missions depents wether its a full vertion or not
        // NumOfFreeMissions can be changed in StaticFunctions
        // the + 1 is for only one big mission
        MaxMission = StaticFunctions.FullVersion ? 50 : StaticFunctions.NumOfFreeMissions + 1;

        MinMision = 1 ;
        // creat dictionary and add the mission info
        Dictionary<int, MissionFile> tempDict = new Dictionary<int, MissionFile>();
        // The arguments are text, category, required percentage, a fourth value and the feedback
        // flag. Missions with the same category recur in four tiers with rising thresholds.
        tempDict.Add(1, new MissionFile("Klara Fordonet med minst 50% rätt", 2, 50, 100, 0));
        tempDict.Add(2, new MissionFile("Uppnå 55% rätt på vägmarkringar", 13, 55, 100, 1));
        tempDict.Add(3, new MissionFile("Klara Förrädiska situationer med minst 60% rätt", 4, 60, 100, 0));
        tempDict.Add(4, new MissionFile("Få 50% rätt på Tillägstavlor", 10, 50, 100, 1));
        tempDict.Add(5, new MissionFile("Klara 60% av frågorna innom Eco-drive", 5, 60, 100, 1));
        tempDict.Add(6, new MissionFile("Uppnå minst 65% rätt på Lokaliseringsmärken", 6, 65, 100, 1));
        tempDict.Add(7, new MissionFile("Klara Väjningspliktsmärken med minst 55% rätt", 12, 55, 100, 1));
        tempDict.Add(8, new MissionFile("Få 55% rätt på varningsmärken", 11, 55, 100, 1));
        tempDict.Add(9, new MissionFile("Uppnå 50% rätt på frågor om människan", 1, 50, 100, 1));
        tempDict.Add(10, new MissionFile("Klara Påbudsmärken med minst 60% rätt", 9, 60, 100, 1));
        tempDict.Add(11, new MissionFile("Minst 60% rätt på förbudsmärken", 8, 60, 100, 1));
        tempDict.Add(12, new MissionFile("Avsluta regler och signaler med 60% rätt", 3, 60, 100, 1));
        tempDict.Add(13, new MissionFile("Klara Anvisningsmärken med minst 50% rätt", 7, 50, 100, 0));

        tempDict.Add(14, new MissionFile("Klara Fordonet med minst 65% rätt", 2, 65, 100, 0));
        tempDict.Add(15, new MissionFile("Uppnå 70% rätt på vägmarkringar", 13, 70, 100, 0));
        tempDict.Add(16, new MissionFile("Klara Förrädiska situationer med minst 70% rätt", 4, 70, 100, 0));
        tempDict.Add(17, new MissionFile("Få 65% rätt på Tillägstavlor", 10, 65, 100, 1));
        tempDict.Add(18, new MissionFile("Klara 70% av frågorna innom Eco-drive", 5, 70, 100, 0));
        tempDict.Add(19, new MissionFile("Uppnå minst 75% rätt på Lokaliseringsmärken", 6, 75, 100, 1));
        tempDict.Add(20, new MissionFile("Klara Väjningspliktsmärken med minst 70% rätt", 12, 70, 100, 0));
        tempDict.Add(21, new MissionFile("Få 70% rätt på varningsmärken", 11, 70, 100, 1));
        tempDict.Add(22, new MissionFile("Uppnå 65% rätt på frågor om människan", 1, 65, 100, 1));
        tempDict.Add(23, new MissionFile("Klara Påbudsmärken med minst 70% rätt", 9, 70, 100, 0));
        tempDict.Add(24, new MissionFile("Minst 65% rätt på förbudsmärken", 8, 65, 100, 1));
        tempDict.Add(25, new MissionFile("Avsluta regler och signaler med 70% rätt", 3, 70, 100, 0));
        tempDict.Add(26, new MissionFile("Klara Anvisningsmärken med minst 65% rätt", 7, 65, 100, 1));



        tempDict.Add(27, new MissionFile("Klara Fordonet med minst 75% rätt", 2, 75, 100, 0));
        tempDict.Add(28, new MissionFile("Uppnå 75% rätt på vägmarkringar", 13, 75, 100, 0));
        tempDict.Add(29, new MissionFile("Klara Förrädiska situationer med minst 80% rätt", 4, 80, 100, 1));
        tempDict.Add(30, new MissionFile("Få 75% rätt på Tillägstavlor", 10, 75, 100, 0));
        tempDict.Add(31, new MissionFile("Klara 80% av frågorna innom Eco-drive", 5, 80, 100, 1));
        tempDict.Add(32, new MissionFile("Uppnå minst 80% rätt på Lokaliseringsmärken", 6, 80, 100, 0));
        tempDict.Add(33, new MissionFile("Klara Väjningspliktsmärken med minst 75% rätt", 12, 75, 100, 0));
        tempDict.Add(34, new MissionFile("Få 75% rätt på varningsmärken", 11, 75, 100, 0));
        tempDict.Add(35, new MissionFile("Uppnå 70% rätt på frågor om människan", 1, 70, 100, 0));
        tempDict.Add(36, new MissionFile("Klara Påbudsmärken med minst 75% rätt", 9, 75, 100, 1));
        tempDict.Add(37, new MissionFile("Minst 75% rätt på förbudsmärken", 8, 75, 100, 1));
        tempDict.Add(38, new MissionFile("Avsluta regler och signaler med 75% rätt", 3, 75, 100, 0));
        tempDict.Add(39, new MissionFile("Klara Anvisningsmärken med minst 80% rätt", 7, 80, 100, 1));



        tempDict.Add(40, new MissionFile("Klara Fordonet med minst 90% rätt", 2, 90, 100, 0));
        tempDict.Add(41, new MissionFile("Klara Förrädiska situationer med minst 90% rätt", 4, 90, 100, 0));
        // This is the one mission whose fourth value is 42 rather than 100.
        tempDict.Add(42, new MissionFile("Uppnå minst 42% rätta svar på vägmarkringar", 13, 42, 42, 0));
        tempDict.Add(43, new MissionFile("Få 90% rätt på Tillägstavlor", 10, 90, 100, 0));
        // "ALL" is expressed as 99, not 100.
        tempDict.Add(44, new MissionFile("Klara ALLA frågor innom Eco-drive", 5, 99, 100, 0));
        tempDict.Add(45, new MissionFile("Uppnå minst 95% rätt på Lokaliseringsmärken", 6, 95, 100, 0));
        tempDict.Add(46, new MissionFile("Klara Väjningspliktsmärken med minst 95% rätt", 12, 95, 100, 0));
        tempDict.Add(47, new MissionFile("Få 95% rätt på varningsmärken", 11, 95, 100, 0));
        tempDict.Add(48, new MissionFile("Uppnå 95% rätt på frågor om människan", 1, 95, 100, 0));
        tempDict.Add(49, new MissionFile("Klara förbudsmärken med minst 95% rätt", 8, 95, 100, 0));
        tempDict.Add(50, new MissionFile("Klara ALLA frågor om fordonet!", 2, 99, 100, 0));



        Missions_list = tempDict;
    }
}

//only used when player is creating own test
[System.Serializable]
public class PlayerDefinedQuestion
{
    public string Question;
    public string alt_1;
    public string alt_2;
    public string alt_3;
    public string alt_4;
    public string ImName;
    public int Correct;
    public int Type;
    public PlayerDefinedQuestion(int Correct_t, int type_t, string Question_t, string alternative_1, string alternative_2, string alternative_3 = "", string alternative_4 = "", string Img_Name = "NoImg")
    {
        Correct = Correct_t;
        Type = type_t;
        Question = Question_t;
        alt_1 = alternative_1;
        alt_2 = alternative_2;
        alt_3 = alternative_3;
        alt_4 = alternative_4;
        ImName = Img_Name;
    }
}

//id and type of a player defined question, used in the question index
[System.Serializable]
public class PlayerDefinedQuestionID
{
    public int ID;
    public int Type;
    public PlayerDefinedQuestionID(int id_t, int type_t)
    {
        ID = id_t;
        Type = type_t;
    }
}

public class OwnQuestions : MonoBehaviour
{
    //objects in creation scene
    public UnityEngine.UI.Dropdown QuestionType;

    public UnityEngine.UI.InputField Question;
    public UnityEngine.UI.InputField Alternative_1;
    public UnityEngine.UI.InputField Alternative_2;
    public UnityEngine.UI.InputField Alternative_3;
    public UnityEngine.UI.InputField Alternative_4;
    public UnityEngine.UI.Toggle Alt1;
    public UnityEngine.UI.Toggle Alt2;
    public UnityEngine.UI.Toggle Alt3;
    public UnityEngine.UI.Toggle Alt4;

    //questionID counter
    int SelectedToogler = -1;
    int QuestionID = -1;
    // Use this for initialization
    void Start()
    {
        // if edit == -1 its a new question. Call the get id function
        if (StaticFunctions.EditOwnQuestion == -1)
        {
            GetQuestionID();
        }
        else
        {
            // if not call the edit function
            Debug.Log("Edit Question ID " + StaticFunctions.EditOwnQuestion);
            
            // When editing, the existing ID is reused and the ID counter is not read or advanced.
            QuestionID = StaticFunctions.EditOwnQuestion;
            SetValuesForQuestion(QuestionID);
        }
    }

    //SETS the question attributs 
    void SetValuesForQuestion(int Q_ID)
    {
        string key = "Question" + Q_ID;
        string questionString = PlayerPrefs.GetString(key, string.Empty);
        
        if(questionString.Length > 1)
        {
            //retrive the stored question, seperate and set
            PlayerDefinedQuestion question = GetQuestionFromString(questionString);

            // The dropdown position is stored as the category, so reordering the dropdown options
            // changes what stored numbers mean.
            QuestionType.value = question.Type;
            Question.text = question.Question;
            Alternative_1.text = question.alt_1;
            Alternative_2.text = question.alt_2;
            Alternative_3.text = question.alt_3;
            Alternative_4.text = question.alt_4;
            // sets the correct answere
            List<UnityEngine.UI.Toggle> toggleList = new List<UnityEngine.UI.Toggle>{ Alt1, Alt2, Alt3, Alt4 };
            // Correct is used as a raw index into the four toggles, so a stored value outside 0..3
            // throws.
            toggleList[question.Correct].isOn = true;
        }
    }
    
    //stores and retrives the questions id
    void updateQuestionID()
    {
        PlayerPrefs.SetInt("OwnQuestionId", QuestionID);
    }
    void GetQuestionID()
    {
        // The next free ID comes from the stored counter, and a first run starts at 0. Writing 0
        // back only stores the default.
        QuestionID = PlayerPrefs.GetInt("OwnQuestionId", 0);
        if (QuestionID == 0)
        {
            PlayerPrefs.SetInt("OwnQuestionId", QuestionID);
        }
    }

    void Update () {
        ChekToogler();
	}

    //goes back to previus menu
    public void Cansle_creat()
    {
        StaticFunctions.Current_Menu = "EgnaFrogorMenu";
        // Scene 0 opens on the menu named in Current_Menu, so that value is set before loading.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0); 
    }

    //cheks wether we wanna save a new question or edit an existing
    public void SaveQuestion()
    {
        // Stored questions change here, so the cached per-category counts are marked stale.
        StaticFunctions.LoadedNumberEachOfUserQuestions = false;
        if(StaticFunctions.EditOwnQuestion == -1)
        { 
            bool questionNotFailed = CreatQuestion();
            //move to list of questions if no errors
            if (questionNotFailed)
            {
                // Scene 7 is the list of own questions.
                UnityEngine.SceneManagement.SceneManager.LoadScene(7);
            }
        }
        else
        { 
            bool questionNotFailed = UppdateQuestion(StaticFunctions.EditOwnQuestion);
            //move to list of questions
            if (questionNotFailed)
            {
                // The edit marker is reset only after success, so a failed update keeps the scene
                // in edit mode.
                StaticFunctions.EditOwnQuestion = -1;
                UnityEngine.SceneManagement.SceneManager.LoadScene(7);
            }
        }
    }

    //sets the question type
    int GetCategory()
    {
        return QuestionType.value;
    }

    //sets correct answere using theggles
    void ChekToogler()
    {
        List<UnityEngine.UI.Toggle> toogles = new List<UnityEngine.UI.Toggle> { Alt1, Alt2, Alt3, Alt4 };
        bool ToggleFound = false;
        for (int i = 0; i < 4; i++)
        {
            // Only a toggle that is on and differs from the remembered one counts as a new choice.
            // This lets the newest click win.
            if(toogles[i].isOn && SelectedToogler != i)
            {
                SelectedToogler = i;
                ToggleFound = true;
                break;
            }
        }
        if (ToggleFound)
        {
            // After a new choice, every other toggle is turned off, so at most one answer is
            // marked.
            for (int i = 0; i < 4; i++)
            {
                if(i != SelectedToogler)
                {
                    toogles[i].isOn = false;
                }
            }
        }
    }
    
    //gets all alternatives and concatonate them with a corect set
    string GetAlternatives()
    {
        List<UnityEngine.UI.InputField> alternatives = new List<UnityEngine.UI.InputField> { Alternative_1, Alternative_2, Alternative_3, Alternative_4 };
        int number_of_alts = 0;
        string AlternativeString = string.Empty;
        for (int i = 0; i < 4; i++)
        {
            if (alternatives[i].text.Length > 0)
            {
                number_of_alts++;
                // '£' and '$' are the field separators of the stored string, so they are stripped
                // from user text. Otherwise a typed separator would shift every field on
                // read-back.
                AlternativeString += "£" + alternatives[i].text.Replace("£", string.Empty).Replace("$", string.Empty);
            }
            else
                break;
        }
        // we atleast needs the question and one alternative
        if (number_of_alts > 1)
        {
            List<UnityEngine.UI.Toggle> toogles = new List<UnityEngine.UI.Toggle> { Alt1, Alt2, Alt3, Alt4 };
            bool ToggleFound = false;
            // Only toggles for filled alternatives count. A checked toggle past the last filled
            // box gives no answer and the save fails.
            for (int i = 0; i < number_of_alts; i++)
            {
                if (toogles[i].isOn)
                {
                    ToggleFound = true;
                    // The correct index is prefixed before the first '£'. Example: correct 1 with
                    // "Yes","No" gives "1£Yes£No".
                    AlternativeString = string.Empty + i + AlternativeString;
                    break;
                }
            }
            if (ToggleFound)
            {
                return AlternativeString;
            }
            else
            {
                return string.Empty;
            }
        }
        else
            return string.Empty;
    }

    //retrives a question and its alternatvies and returns a player defined question from given string
    PlayerDefinedQuestion GetQuestionFromString(string Question)
    {
        // Stored layout is "category$question$correct£alt1£alt2...$image", so piece 0 is the
        // category, 1 the question text, 2 the answer block and 3 the image name. A string with
        // fewer than four '$' pieces throws here.
        string[] parts = Question.Split('$');
        string[] AlternativesString = parts[2].Split('£');
        int correct = -1;
        int cat = -1;
        // The answer block starts with the correct index before the first '£'. If it does not
        // parse, TryParse leaves correct at 0, not -1.
        int.TryParse(AlternativesString[0], out correct);
        int.TryParse(parts[0], out cat);
        List<string> Alternatives = new List<string> { string.Empty, string.Empty, string.Empty, string.Empty };
        Debug.Log("Alternatives: " + AlternativesString.Length);
        // Piece 0 of the answer block is the correct index, so alternatives start at 1 and go to
        // slot i - 1. More than four alternatives would overflow the four-slot list.
        for (int i = 1; i < AlternativesString.Length; i++)
        {
            if(AlternativesString[i] != null && AlternativesString[i].Length > 0)
            {
                Alternatives[i - 1] = AlternativesString[i];
                Debug.Log("found: " + AlternativesString[i]);
            }
        }
        
        PlayerDefinedQuestion Q = new PlayerDefinedQuestion(correct, cat, parts[1], Alternatives[0], Alternatives[1], Alternatives[2], Alternatives[3], parts[3]);
        return Q;
    }

    //creates a new long ass string that holds all question information in a certain order.
    bool CreatQuestion()
    {
        string key = "Question" + QuestionID;
       
        //get question cant be to few nor to big
        string QuestionString = Question.text.Replace("$", string.Empty).Replace("£", string.Empty) + "$";
        // The appended '$' is one character, so length > 2 means at least two characters of
        // question text remain after stripping.
        if (QuestionString.Length > 2)
        {
            string AlternativeString = GetAlternatives();
            if (AlternativeString.Length > 1)
            {
                QuestionString += AlternativeString;
                // The category goes first. Example: category 3, question "Stop?" gives
                // "3$Stop?$1£Yes£No$PLACEHOLDERimg".
                QuestionString = string.Empty + GetCategory() + '$' + QuestionString;
                //add Placeholder for ai image
                QuestionString += "$PLACEHOLDERimg";
                Debug.Log("QuestionString: " + QuestionString + " Name: " + key);
                PlayerPrefs.SetString(key, QuestionString);
                // Besides the question key, the index entry must be written, since the index is
                // the only way to enumerate stored questions.
                AddToQuestionArray(QuestionID, GetCategory());
                // The counter is saved only after a successful save, so a failed attempt does not
                // use up an ID.
                QuestionID++;
                updateQuestionID();
                Debug.Log("Question array: " + GetQuestionArray().Count);
                return true;
            }
            else
            {
                Debug.Log("ERROR: No alternatives given, or missing answere");
                return false;   
            }
        }
        else
        {
            Debug.Log("ERROR: No Question given");
            return false;
        }
    }

    //since playerprefs doesnt have the functianility to return all keys, we needs to creat a dummy key with all keys set
    void AddToQuestionArray(int ID, int Type)
    {
        string index_string = PlayerPrefs.GetString("OwnQuestionIndex", string.Empty);
        if (index_string.Length < 1)
        {
            // The index format is "ID$Type" entries joined by '£'. An empty index gets no leading
            // separator.
            PlayerPrefs.SetString("OwnQuestionIndex", string.Empty + ID + '$' + Type);
        }
        else
        {
            PlayerPrefs.SetString("OwnQuestionIndex", index_string + '£' + ID + '$' + Type);
        }
        
    }
    void UpdateQuestionArray(int ID, int Type)
    {
        string indexString = string.Empty;
        List<PlayerDefinedQuestionID> questionArray = GetQuestionArray();
        for (int i = 0; i < questionArray.Count; i++)
        {
            if (questionArray[i].ID == ID)
            {
                // The entry keeps its position in the index and only its type is replaced.
                indexString += string.Empty + ID + '$' + Type + '£';
                Debug.Log("Found Question to uppdate");
            }
            else
                indexString += string.Empty + questionArray[i].ID + '$' + questionArray[i].Type + '£';
        }
        if(indexString.Length > 0)
        {
            // Each entry was written with a trailing '£', so the last one is removed. An empty
            // list writes an empty index.
            indexString = indexString.Remove(indexString.Length - 1);
        }
        PlayerPrefs.SetString("OwnQuestionIndex", indexString);
    }
    void DeleteItemQuestionArray(int ID)
    {
        string indexString = string.Empty;
        List<PlayerDefinedQuestionID> questionArray = GetQuestionArray();
        for (int i = 0; i < questionArray.Count; i++)
        {
            if (questionArray[i].ID == ID)
            {
                Debug.Log("removed item ID" + ID);
                
            }
            else
            {
                indexString += string.Empty + questionArray[i].ID + '$' + questionArray[i].Type + '£';
            }
        }
        if (indexString.Length > 0)
        {
            indexString = indexString.Remove(indexString.Length - 1);
        }
        PlayerPrefs.SetString("OwnQuestionIndex", indexString);
    }

    //retrives the array with all keys
    public List<PlayerDefinedQuestionID> GetQuestionArray()
    {
        string index_string = PlayerPrefs.GetString("OwnQuestionIndex", string.Empty);
        List<PlayerDefinedQuestionID> Question = new List<PlayerDefinedQuestionID>();
        if (index_string.Length > 0)
        {
            string[] indexStrings = index_string.Split('£');
            for (int i = 0; i < indexStrings.Length; i++)
            {
                // Each entry splits into ID and type. An entry without '$' throws on idAndType[1].
                string[] idAndType = indexStrings[i].Split('$');
                int ID = -1;
                int Type = -1;
                int.TryParse(idAndType[0], out ID);
                int.TryParse(idAndType[1], out Type);
                // Entries whose ID or type do not parse are skipped. TryParse then gives 0, which
                // still passes this check.
                if (ID > -1 && Type > -1)
                {
                    Question.Add(new PlayerDefinedQuestionID(ID, Type));
                }
            }
        }

        return Question;
    }
    
    //uppdates a question
    bool UppdateQuestion(int t_ID)
    {
        Debug.Log("Dupating id: " + t_ID);
        string key = "Question" + t_ID;
        
        //cheks so qustion cant be to short not to long
        string QuestionString = Question.text.Replace("$", string.Empty).Replace("£", string.Empty) + "$";
        if (QuestionString.Length > 2)
        {
            string AlternativeString = GetAlternatives();
            if (AlternativeString.Length > 1)
            {
                QuestionString += AlternativeString;
                QuestionString = string.Empty + GetCategory() + '$' + QuestionString;
                //add Placeholder for ai image
                QuestionString += "$PLACEHOLDERimg";
                Debug.Log("QuestionString: " + QuestionString + " Name: " + key);
                PlayerPrefs.SetString(key, QuestionString);
                UpdateQuestionArray(t_ID, GetCategory());
                Debug.Log("Question array updated: " + GetQuestionArray().Count);
                return true;
            }
            else
            {
                Debug.Log("ERROR: No alternatives given, or missing answere");
                return false;
            }
        }
        else
        {
            Debug.Log("ERROR: No Question given");
            return false;
        }
    }

    //not used
    void LoadeQuestion()
    {

    }
    void deleteQuestion()
    {

    }
}

//all type of questions
[System.Serializable]
public class FinalTestQuestions
{
    //Hela quizet: Bilförares kunskaper om bilen, körsättet och vägtrafikens (alla typer av vägtrafikanter och deras rättigheter och skyldigheter) givande och begränsning ca 250 frågor inkl bildfrågor. 
    public string Question;
    public string[] Alternatives;
    public int Answere;
    public int chosenAnswere; // used to set alternatives if question is to use alternatives and not just rigt or wrrong.
    public Sprite QuestionImage;
    public int category;
    public bool ImageQuestion;
    public int imgQuestionNumber;
    public int NumberOfQstInCategory; // when creating ai levels, we sets diffrent question to diffrent levels
    public bool isTestQuestion;
    public bool Correct;
    public List<int> AlternativeSighns;
 }
[System.Serializable]
public class HumanQuestions
{
    public string Question;
    public string[] Alternatives;
    public int Answere;
    public Sprite QuestionImage;
}
[System.Serializable]
public class CarQuestions
{
    public string Question;
    public string[] Alternatives;
    public int Answere;
    public Sprite QuestionImage;
}
[System.Serializable]
public class ReglerochSignaler
{
    public string Question;
    public string[] Alternatives;
    public int Answere;
    public Sprite QuestionImage;
}

[System.Serializable]
public class Svoraforholanden
{
    public string Question;
    public string[] Alternatives;
    public int Answere;
    public Sprite QuestionImage;
}
[System.Serializable]
public class EcoDrive
{
    public string Question;
    public string[] Alternatives;
    public int Answere;
    public Sprite QuestionImage;
}
[System.Serializable]
public class TestQuestion
{
    //test questions, category 14
    public string Question;
    public string[] Alternatives;
    public int Answere;
    public Sprite QuestionImage;
}

public class UseQuestions
{
    public string Question;
    public string[] Alternatives;
    public int Answere;
    public Sprite QuestionImage;
    public int size;
}
