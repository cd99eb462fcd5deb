/*
 * Runs a Unity quiz scene that is reloaded after every answer, so any state that must outlive a
 * question sits in PlayerPrefs and the static StaticFunctions fields, not in this component. Start
 * either builds one practice question from the category named by the PlayerPrefs "Type" key, or,
 * for type 14, draws a 70-question final test, saves it and reloads. Later loads show one test
 * question, the overview grid, the result panel or a read-only graded question, chosen by
 * StaticFunctions flags. PrepareGameQuestions fills the UTQ fields that the view builders read,
 * and the answer handlers record results and start the next reload.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// A new instance is created on every scene load, so every private field here, including
/// FailedThisQuestion, the dictionaries and the UTQ working copy, starts fresh for each question.
/// </summary>
public class QuestionEngine : MonoBehaviour
{

    /// <summary>
    /// Parent of every panel, button and footer built at runtime; the layout code below places them
    /// by localPosition offsets measured in Screen.height units from the canvas centre.
    /// </summary>
    public GameObject canvas;
    /// <summary>
    /// Prefab cloned once per text alternative by CreatButtons; its Image, Button, child Text and a
    /// child named "Selection (1)" are all used.
    /// </summary>
    public GameObject button;
    /// <summary>
    /// Panel shown by the footer's Avbryt button and hidden again by HideCansleVarning.
    /// </summary>
    public GameObject Varning;
    /// <summary>
    /// Footer for a running final test; CreatFotter uses fotter_end instead while a graded question
    /// is inspected, and Normalfotter outside the final test.
    /// </summary>
    public GameObject fotter;
    public GameObject Normalfotter;
    public GameObject fotter_end;
    /// <summary>
    /// Prefab for the question prompt; its child named Text receives the prompt, and its height
    /// grows with the prompt length.
    /// </summary>
    public GameObject Question;
    /// <summary>
    /// Overview grid prefab; children with names shorter than three characters are question cells
    /// named by their zero-based index, and a child named END finishes the test.
    /// </summary>
    public GameObject Owerview;

    /// <summary>
    /// Grid prefab for sign questions; the child whose name equals the random CorIndex string ("1"
    /// to "4") gets the correct sign, and every other child gets a distractor.
    /// </summary>
    public GameObject ImageQuestion;
    /// <summary>
    /// Inline picture prefab for text questions; its child named Image shows UTQQuestionImage, and
    /// its Button toggles the enlarged copy.
    /// </summary>
    public GameObject ImagePrefab;
    /// <summary>
    /// Enlarged picture prefab, created hidden next to the inline picture and shown or hidden by
    /// toogleImage.
    /// </summary>
    public GameObject HiddenQuestionImage;
    /// <summary>
    /// Result panel prefab, laid out like the overview grid, plus children named Menu, Status and
    /// Points.
    /// </summary>
    public GameObject FinalTestResult;

    /// <summary>
    /// Result-grid sprites: Err marks a question answered wrongly, Check one answered correctly.
    /// </summary>
    public Sprite Err;
    public Sprite Check;

    public AudioClip[] sounds; //0 = Correct, 1 = Incorrect, 2 = Game-Over, 3 = Tick, 4 = finish, 5 = Countdown, 6 = Timer_Complete
    /// <summary>
    /// PrepareGameQuestions and the sign builders overwrite this with the SignsKeeper on this
    /// GameObject, so that component must be present whenever sign types are used.
    /// </summary>
    public SignsKeeper signs;

    private GameObject[] Questions;
    /// <summary>
    /// Enlarged copy of the question picture created by createImage; toogleImage reads it and is
    /// only wired to the two buttons createImage itself sets up.
    /// </summary>
    private GameObject newHiddenImage;
    /// <summary>
    /// Batch built by GetFinalTestQuestions in draw order and handed to StaticFunctions.SaveList.
    /// </summary>
    private List<FinalTestQuestions> FinalTestQuestionSet = new List<FinalTestQuestions>();
    /// <summary>
    /// Sign category read by getSignByType; PrepareGameQuestions and ImageCreatButtons set it to a
    /// value from 6 to 13 before any sign is fetched.
    /// </summary>
    private int ImageQuestionType = 6;

    /// <summary>
    /// Height reserved at the top of the screen; Start replaces this default with 6 percent of the
    /// screen height before anything is laid out.
    /// </summary>
    private int HeaderSize = 40;

    /// <summary>
    /// Question pools per category, indexed by the questionID passed to PrepareGameQuestions; types
    /// 1 to 5 and -5 read from these arrays.
    /// </summary>
    public HumanQuestions[] HumanQuestion;
    public ReglerochSignaler[] ReglerOchSignal;
    public CarQuestions[] CarQuestion;
    public Svoraforholanden[] SvoraForhollanden;
    public EcoDrive[] EcoDrives;
    public TestQuestion[] TestQuestions;
    /// <summary>
    /// Whether the enlarged picture is currently shown; flipped by toogleImage.
    /// </summary>
    private bool ShowImage = false;
    /// <summary>
    /// Loaded from PlayerPrefs in LoadeSettings; the running count itself lives in PlayerPrefs and
    /// is advanced by Correct and wrong.
    /// </summary>
    private int QuestionNumber = 0;

    /// <summary>
    /// Set by wrong when a miss is shown, so a later Correct on the same question adds no point; it
    /// starts false again because the component is rebuilt for the next question.
    /// </summary>
    private bool FailedThisQuestion = false;

    /// <summary>
    /// PlayerPrefs "Type": 1 to 5 are text categories, 6 to 13 sign categories, 14 builds a final
    /// test, and 20 to 29 are own questions, with 26 mixing all own types. The value -5 is only
    /// used inside GetFinalTestQuestions for the TestQuestions pool.
    /// </summary>
    private int QuestionType;
    /// <summary>
    /// Index of the question shown within the current category, read from PlayerPrefs
    /// "QuestionToUse"; -1 means none is chosen yet, and LoadeSettings then draws one.
    /// </summary>
    private int LoadedQuestionToUse = 0;

    /// <summary>
    /// Set only by PrepareGameQuestions for sign types 6 to 13; Start reads it after LoadeSettings
    /// to pick CreatImageQuestion over CreatQuestion.
    /// </summary>
    private bool useImageQuestion = false;

    private int NumberOfButtons = 3;

    //Used Temp Question
    private string[] UTQAlternatives;
    /// <summary>
    /// Index of the correct alternative; CreatButtons compares each button's position with it, so
    /// it must lie within UTQAlternatives.
    /// </summary>
    private int UTQAnswere = 0;
    private string UTQQuestion;
    /// <summary>
    /// Optional picture for text questions; null makes createImage skip the picture and return the
    /// header unchanged.
    /// </summary>
    private Sprite UTQQuestionImage;
    /// <summary>
    /// Number of entries the current category may draw from, used as the exclusive upper bound of
    /// every random index draw; the limited version lowers it so only the leading entries are
    /// reachable.
    /// </summary>
    private int UTQsize;

    /// <summary>
    /// Question indices already used this session, keyed by index alone, read from PlayerPrefs
    /// "UsedQuestions" by GetUsedQuestions and checked by GetNextQuestionID.
    /// </summary>
    Dictionary<int, bool> UsedDictionary = new Dictionary<int, bool>();
    /// <summary>
    /// Answer buttons by GameObject name, so wrong can recolour the tapped one; Dictionary.Add
    /// throws on a repeated name, so button names must be unique within one scene.
    /// </summary>
    Dictionary<string, Transform> Buttons = new Dictionary<string, Transform>();
    /// <summary>
    /// Grid child name to child position, filled by the overview and result builders; child names
    /// must be unique for the same reason.
    /// </summary>
    Dictionary<string, int> OverviewMap = new Dictionary<string, int>();



    /// <summary>
    /// Overview cell sprites: Flag for a marked question, Circle for an answered one, FlagCircle
    /// for both; unFlag restores the footer flag after unmarking.
    /// </summary>
    public Sprite Flag;
    public Sprite FlagCircle;
    public Sprite Circle;
    public Sprite unFlag;

    /// <summary>
    /// Maps ImageQuestionType 6 to 13 to the matching SignsKeeper array and returns the sprite at
    /// signIndex; any other type falls back to the first array, and signIndex must fit the chosen
    /// array.
    /// </summary>
    private Sprite getSignByType(int signIndex) //used to access signs dynamically
    {
        if (ImageQuestionType == 6)
        {
            return signs.lokaliseringsmarken[signIndex];
        }
        if (ImageQuestionType == 7)
        {
            return signs.anvisningsmarken[signIndex];
        }
        if (ImageQuestionType == 8)
        {
            return signs.förbudsmarken[signIndex];
        }
        if (ImageQuestionType == 9)
        {
            return signs.pabudsmarken[signIndex];
        }
        if (ImageQuestionType == 10)
        {
            return signs.tillagstavlor[signIndex];
        }
        if (ImageQuestionType == 11)
        {
            return signs.varningsmarken[signIndex];
        }
        if (ImageQuestionType == 12)
        {
            return signs.vajningsplikt[signIndex];
        }
        if (ImageQuestionType == 13)
        {
            return signs.vagmarkeringar[signIndex];
        }
        return signs.lokaliseringsmarken[signIndex];
    }
    /// <summary>
    /// Parses a stored own question of the form Category$Question$Correct£alt1£alt2£alt3£alt4$Tail.
    /// Example: "1$Q?$2£A£B£C£$S" gives Parts ["1","Q?","2£A£B£C£","S"] and alts
    /// ["2","A","B","C",""], so Correct 2, Catagory 1, alternatives A, B, C and an empty fourth.
    /// The string needs at least four $-parts and at most four alternatives after the answer index.
    /// </summary>
    private PlayerDefinedQuestion GetQuestionFromString(string Question)
    {
        string[] Parts = Question.Split('$');
        string[] alts = Parts[2].Split('£');
        int Correct = -1;
        int Catagory = -1;
        // Int32.TryParse writes 0 on failure, so an unparsable answer or category becomes 0, not
        // the -1 set above.
        Int32.TryParse(alts[0], out Correct);
        Int32.TryParse(Parts[0], out Catagory);
        // Four empty slots, so alternatives missing from the string stay empty;
        // PrepareGameQuestions checks which slots are filled to decide how many buttons to show.
        List<string> Alternative = new List<string> { string.Empty, string.Empty, string.Empty, string.Empty };
        Debug.Log("Alternatives: " + alts.Length);

        for (int i = 1; i < alts.Length; i++)
        {
            if (alts[i] != null)
            {
                // Empty pieces, such as the one left by a trailing £, keep their empty default;
                // slot i-1 always matches piece i, so an empty piece in the middle leaves a gap
                // rather than shifting later alternatives.
                if (alts[i].Length > 0)
                {

                    Alternative[i - 1] = alts[i];
                    Debug.Log("found: " + alts[i]);
                }
            }
        }
            
        PlayerDefinedQuestion PDQ = new PlayerDefinedQuestion(Correct, Catagory, Parts[1], Alternative[0], Alternative[1], Alternative[2], Alternative[3], Parts[3]);
        return PDQ;
    }
    /// <summary>
    /// Loads question questionID of category type into the UTQ working fields and sets UTQsize to
    /// that category's usable pool. Text types copy prompt, alternatives, answer and picture; sign
    /// types only set the prompt, size and ImageQuestionType and leave the choices to
    /// ImageCreatButtons; own types parse the saved string. A type matching no branch leaves every
    /// field as it was. GetFinalTestQuestions also calls it with index 0 just to read UTQsize.
    /// </summary>
    private void PrepareGameQuestions(int type, int questionID)
    {
        signs = GetComponent<SignsKeeper>();

        {
            if (type == 1)// Human Questions
            {
                UTQAlternatives = HumanQuestion[questionID].Alternatives;
                UTQAnswere = HumanQuestion[questionID].Answere;
                UTQQuestion = HumanQuestion[questionID].Question;
                UTQQuestionImage = HumanQuestion[questionID].QuestionImage;
                // Example: with 50 human questions the limited version gets UTQsize 40, so random
                // draws reach indices 0 to 39 only.
                if (StaticFunctions.FullVersion)
                    UTQsize = HumanQuestion.Length;
                else
                    UTQsize = HumanQuestion.Length - 10; //Black version has limited pool of questions.
            }
            else if (type == 2)//Car Questions
            {
                UTQAlternatives = CarQuestion[questionID].Alternatives;
                UTQAnswere = CarQuestion[questionID].Answere;
                UTQQuestion = CarQuestion[questionID].Question;
                UTQQuestionImage = CarQuestion[questionID].QuestionImage;
                if (StaticFunctions.FullVersion)
                    UTQsize = CarQuestion.Length;
                else
                    UTQsize = CarQuestion.Length - 20; //Black version has limited pool of questions.
            }
            else if (type == 3)//Regler OCH Signaler
            {
                UTQAlternatives = ReglerOchSignal[questionID].Alternatives;
                UTQAnswere = ReglerOchSignal[questionID].Answere;
                UTQQuestion = ReglerOchSignal[questionID].Question;
                UTQQuestionImage = ReglerOchSignal[questionID].QuestionImage;
                if (StaticFunctions.FullVersion)
                    UTQsize = ReglerOchSignal.Length;
                else
                    UTQsize = ReglerOchSignal.Length - 30; //Black version has limited pool of questions.
            }
            else if (type == 4)//Svora Forhallande
            {
                UTQAlternatives = SvoraForhollanden[questionID].Alternatives;
                UTQAnswere = SvoraForhollanden[questionID].Answere;
                UTQQuestion = SvoraForhollanden[questionID].Question;
                UTQQuestionImage = SvoraForhollanden[questionID].QuestionImage;
                if (StaticFunctions.FullVersion)
                    UTQsize = SvoraForhollanden.Length;
                else
                    UTQsize = SvoraForhollanden.Length - 15; //Black version has limited pool of questions.
            }
            else if (type == 5)//Eko Drive
            {
                UTQAlternatives = EcoDrives[questionID].Alternatives;
                UTQAnswere = EcoDrives[questionID].Answere;
                UTQQuestion = EcoDrives[questionID].Question;
                UTQQuestionImage = EcoDrives[questionID].QuestionImage;
                if (StaticFunctions.FullVersion)
                    UTQsize = EcoDrives.Length;
                else
                    UTQsize = EcoDrives.Length - 3; //Black version has limited pool of questions.
            }
            else if (type == 6) //SIGN -- Lokaliseringsmärken
            {

                // Sign prompts are built from the sprite's own name; the alternatives are other
                // sprites from the same array, chosen later by ImageCreatButtons.
                useImageQuestion = true;
                ImageQuestionType = 6;
                UTQsize = signs.lokaliseringsmarken.Length;
                UTQQuestion = "klicka på skylten som följande beskrivning passar in på: '" + signs.lokaliseringsmarken[questionID].name + "'";
            }
            else if (type == 7) //SIGN --  Anvisningsmärke
            {
                useImageQuestion = true;
                ImageQuestionType = 7;
                UTQsize = signs.anvisningsmarken.Length;
                UTQQuestion = "klicka på skylten som följande beskrivning passar in på: '" + signs.anvisningsmarken[questionID].name + "'";
            }
            else if (type == 8) //SIGN --  Förbudsmärken
            {
                useImageQuestion = true;
                ImageQuestionType = 8;
                UTQsize = signs.förbudsmarken.Length;
                UTQQuestion = "klicka på skylten som följande beskrivning passar in på: '" + signs.förbudsmarken[questionID].name + "'";
            }
            else if (type == 9) //SIGN --  Påbudsmärken
            {
                useImageQuestion = true;
                ImageQuestionType = 9;
                UTQsize = signs.pabudsmarken.Length;
                UTQQuestion = "klicka på skylten som följande beskrivning passar in på: '" + signs.pabudsmarken[questionID].name + "'";
            }
            else if (type == 10) //SIGN --  Tillagstavlor
            {
                useImageQuestion = true;
                ImageQuestionType = 10;
                UTQsize = signs.tillagstavlor.Length;
                UTQQuestion = "klicka på skylten som följande beskrivning passar in på: '" + signs.tillagstavlor[questionID].name + "'";
            }
            else if (type == 11) //SIGN --  varningsmärken    Varningsmarken
            {
                useImageQuestion = true;
                ImageQuestionType = 11;
                UTQsize = signs.varningsmarken.Length;
                UTQQuestion = "klicka på skylten som följande beskrivning passar in på: '" + signs.varningsmarken[questionID].name + "'";
            }
            else if (type == 12) //SIGN --  Vajningsplikt
            {
                useImageQuestion = true;
                ImageQuestionType = 12;
                UTQsize = signs.vajningsplikt.Length;
                UTQQuestion = "klicka på skylten som följande beskrivning passar in på: '" + signs.vajningsplikt[questionID].name + "'";
            }
            else if (type == 13) //SIGN --  Vägmarkeringar
            {
                useImageQuestion = true;
                ImageQuestionType = 13;
                UTQsize = signs.vagmarkeringar.Length;
                UTQQuestion = "klicka på skylten som följande beskrivning passar in på: '" + signs.vagmarkeringar[questionID].name + "'";
            }
            else if (type == -5)
            {
                // The TestQuestions pool has no limited-version reduction.
                UTQAlternatives = TestQuestions[questionID].Alternatives;
                UTQAnswere = TestQuestions[questionID].Answere;
                UTQQuestion = TestQuestions[questionID].Question;
                UTQQuestionImage = TestQuestions[questionID].QuestionImage;
                UTQsize = TestQuestions.Length;
            }
            else if (type >= 20 && type < 30)//Own questions
            {
                // questionID indexes StaticFunctions.UserQuestionsList; that entry's ID forms the
                // PlayerPrefs key, so for ID 7 the text is read from "Question7".
                string queryString = "Question" + StaticFunctions.UserQuestionsList[questionID].ID;

                string temp_Question_to_load = PlayerPrefs.GetString(queryString); //Format: 1$Question$Correct£alt_1£alt_2£alt_3£alt_4$Sign_Name

                PlayerDefinedQuestion PDQ = GetQuestionFromString(temp_Question_to_load);
                // Starts with two alternatives and widens to four when alt_4 is set, or to three
                // when only alt_3 is set; a question with alt_4 but no alt_3 still gets four
                // buttons, one of them blank.
                string[] ownAlternatives = new string[] { PDQ.alt_1, PDQ.alt_2 };
                if (PDQ.alt_4.Length > 0)
                {
                    ownAlternatives = new string[] { PDQ.alt_1, PDQ.alt_2, PDQ.alt_3 , PDQ.alt_4 };
                }
                else if(PDQ.alt_3.Length > 0)
                {
                    ownAlternatives = new string[] { PDQ.alt_1, PDQ.alt_2, PDQ.alt_3}; 
                }
                UTQAlternatives = ownAlternatives;
                // The stored answer number is used directly as the button index, so it must count
                // from 0 over the alternatives kept above.
                UTQAnswere = PDQ.Correct;
                UTQQuestion = PDQ.Question;
                UTQQuestionImage = null;
                // Both branches use the full own-question list; own questions have no limited
                // pool.
                if (StaticFunctions.FullVersion)
                    UTQsize = StaticFunctions.UserQuestionsList.Count;
                else
                    UTQsize = StaticFunctions.UserQuestionsList.Count;
            }
        }

    }
    /// <summary>
    /// Only refreshes the signs reference from this GameObject.
    /// </summary>
    private void generateSignQuestion()
    {
        signs = GetComponent<SignsKeeper>();
    }
    /// <summary>
    /// Draws indices from 0 to UTQsize-1 until one is neither the current question nor listed in
    /// UsedDictionary. Example: UTQsize 3, current 1 and used {0} leave only 2 acceptable. The loop
    /// ends only once such an index exists, so the pool must still hold an unused entry.
    /// </summary>
    private int GetNextQuestionID()
    {
        bool Searching = true;
        int Returner = 0;
        
        while(Searching)
        {
            System.Random rnd = new System.Random();
            Returner = rnd.Next(0, UTQsize);
            if (Returner != LoadedQuestionToUse)
            {
                bool used = false;
                // TryGetValue leaves used false for an index never recorded.
                UsedDictionary.TryGetValue(Returner, out used);
                if (!used)
                {
                    Searching = false;
                }
            }
        }
        return Returner;
    }
    /// <summary>
    /// Appends "$n" to the stored list; starting from empty, adding 4 and then 7 gives "$4$7".
    /// </summary>
    private void AddUsedQuestion(int QuestionNumber)
    {
        PlayerPrefs.SetString("UsedQuestions", PlayerPrefs.GetString("UsedQuestions") + "$" + QuestionNumber);
    }
    /// <summary>
    /// Splitting "$4$7" on $ gives "", "4" and "7"; the leading empty piece fails TryParse and is
    /// skipped. Dictionary.Add throws on a repeated number, so each index should appear only once
    /// in the stored string.
    /// </summary>
    private void GetUsedQuestions()
    {
        string Temp = PlayerPrefs.GetString("UsedQuestions");
        string[] Parse = Temp.Split('$');

        foreach (string s in Parse)
        {
            int p = 0;
            if (Int32.TryParse(s, out p))
            {
                UsedDictionary.Add(p, true);
            }
        }
    }
    /// <summary>
    /// Reads the own-question index stored as ID$Type£ID$Type... and returns its entries. With
    /// fullArray false only entries whose Type equals Type_q are kept; with fullArray true Type_q
    /// is ignored. A parsed ID of -1 or below is skipped, while an unparsable one becomes 0 and is
    /// kept. Example: "3$1£5$2£7$1" with Type_q 1 yields IDs 3 and 7. Every £-piece must contain a
    /// $, and an empty index gives an empty list.
    /// </summary>
    public List<PlayerDefinedQuestionID> GetQuestionArray(int Type_q, bool fullArray = false)
    {
        string q_QestionIndex = PlayerPrefs.GetString("OwnQuestionIndex", string.Empty); //Format: ID$Type£ID$Type£...

        List<PlayerDefinedQuestionID> QuestionIDs = new List<PlayerDefinedQuestionID>();

        if (q_QestionIndex.Length > 0)
        {
            string[] parts = q_QestionIndex.Split('£');
            for (int i = 0; i < parts.Length; i++)
            {
                string[] sparts = parts[i].Split('$');
                int iD = -1;
                int Type = -1;
                Int32.TryParse(sparts[0], out iD);
                Int32.TryParse(sparts[1], out Type);
                if (iD > -1 && Type == Type_q && !fullArray)
                {
                    QuestionIDs.Add(new PlayerDefinedQuestionID(iD, Type));//contains the id + type both same and not same type
                }
                else
                {
                    if (iD > -1 && fullArray)
                    {
                        QuestionIDs.Add(new PlayerDefinedQuestionID(iD, Type));
                    }
                }
            }
        }
        return QuestionIDs;
    }
    /// <summary>
    /// Reads the session settings from PlayerPrefs, loads the own-question list when needed and
    /// prepares the question to show through PrepareGameQuestions. Type 14 returns without
    /// preparing anything, because Start builds the whole final test for that type.
    /// </summary>
    private void LoadeSettings()//Loads the varibles and question depending on Question type use
    {
        
        QuestionType = PlayerPrefs.GetInt("Type");
        if (QuestionType != 14)
        {
            QuestionNumber = PlayerPrefs.GetInt("QuestionNumber");
            LoadedQuestionToUse = PlayerPrefs.GetInt("QuestionToUse");
            GetUsedQuestions();
            if (!useImageQuestion)//Load a normal question
            {
                if (QuestionType >= 20 && QuestionType < 30)
                {
                    Debug.Log("Found Player Defined Question");
                    // The own-question list is cached in StaticFunctions across scene reloads and
                    // rebuilt only after UserQuestionListLoaded is cleared at the end of a set or
                    // test. Type 26 loads every own question; any other own type loads its
                    // sub-type, so type 23 loads the entries stored with Type 3.
                    if (!StaticFunctions.UserQuestionListLoaded)
                    {
                        if(QuestionType == 26)//Mixed Question Request
                        {
                            Debug.Log("Got a mixed question request");
                            StaticFunctions.UserQuestionsList = GetQuestionArray(0, true);
                        }
                        else 
                            StaticFunctions.UserQuestionsList = GetQuestionArray(QuestionType - 20);
                        StaticFunctions.UserQuestionListLoaded = true;
                        Debug.Log("Loaded user question list, ID: " + (QuestionType - 20));
                    }
                }
                // -1 in "QuestionToUse" means the set is just starting; later questions arrive
                // with the index NextQuestion saved.
                if (LoadedQuestionToUse == -1) //Get a random quesiton.
                {
                    System.Random rnd = new System.Random();
                    // On the first load the question is picked from 0..2 only, or from a shorter
                    // own-question list. Sign questions below use 0..6.
                    int FirstPool = 3;
                    if (QuestionType >= 20 && QuestionType < 30)
                        FirstPool = Math.Min(3, StaticFunctions.UserQuestionsList.Count);
                    LoadedQuestionToUse = rnd.Next(0, FirstPool);
                    PrepareGameQuestions(QuestionType, LoadedQuestionToUse);
                }
                else //Load the last saved?
                    PrepareGameQuestions(QuestionType, LoadedQuestionToUse);
            }
            else // Load a image question
            {
                if (LoadedQuestionToUse == -1) //Get a random quesiton.
                {
                    signs = GetComponent<SignsKeeper>();

                    System.Random rnd = new System.Random();
                    LoadedQuestionToUse = rnd.Next(0, 7);
                    PrepareGameQuestions(QuestionType, LoadedQuestionToUse);
                }
                else //Load the last saved?
                    PrepareGameQuestions(QuestionType, LoadedQuestionToUse);
            }

        }
    }
    private void GetFinalTestQuestions()
    {
        // Each position pairs a count in Multis with a category in Category: 7 of type 2, 5 of
        // type 5, 16 each of types 4 and 3, sixteen single sign slots (-1), 5 of type 1 and 5 test
        // questions (-5), 70 in all, matching the limit in FinalTestNextQuestion. The 5 test
        // questions are later left out of grading, which leaves the 65 points shown by
        // EndFinalTest.
        List<int> Multis = new List<int>() { 7, 5, 16, 16, 1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1, 5, 5 };
        List<int> Category = new List<int> { 2, 5, 4, 3, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 1, -5 };
        // Keys are "index:type", so an index counts as drawn only within its own category; this
        // matters for the sign slots, where one sign type can serve several slots.
        Dictionary<string, bool> DrawnQuestions = new Dictionary<string, bool>();
        // How many sign slots each sign type has taken so far, keyed by the type number as a
        // string.
        Dictionary<string, int> Signs = new Dictionary<string, int>();
        for (int i = 0; i < Multis.Count; i++)
        {
            int QuestionType = Category[i];
            int MaxCount = Multis[i];
            bool test = false;
            if(QuestionType == -1)
            {
                System.Random rnd = new System.Random();
                // Next(6, 13) excludes 13, so these slots pick a sign type from 6 to 12. A type
                // whose count is above 5 is rerolled, so each type is used at most six times;
                // sixteen slots over seven types always fit under that cap.
                int d_QuestionType = rnd.Next(6, 13);
                bool run = true;
                while (run)
                {
                    if (Signs.ContainsKey("" + d_QuestionType))
                    {
                        if (Signs[""+d_QuestionType] > 5)
                        {
                            d_QuestionType = rnd.Next(6, 13);
                        }
                        else
                        {
                            Signs[""+d_QuestionType] = Signs[""+d_QuestionType] + 1;
                            run = false;
                        }
                    }
                    else
                    {
                        Signs.Add(""+d_QuestionType, 1);
                        run = false;
                    }
                }
                

                QuestionType = d_QuestionType;
                MaxCount = 1;
            }
            else if(QuestionType == -5)//Test Question:
            {
                // Test questions are drawn like a text category but flagged, so BuildQuestionList
                // leaves them out of the score.
                test = true;              
            }
            // This call only sets UTQsize for the category; the question itself is prepared again
            // below with the drawn index.
            PrepareGameQuestions(QuestionType, 0);//UTQsize is placed with the right info.
            List<int> freeQuestions = new List<int>();//clear every time since we are poping every elemnt from it!
            // Collects the indices of this category not yet drawn in this batch; when a sign type
            // comes up again in a later slot, its earlier picks are left out.
            for (int z = 0; z < UTQsize; z++)
            {
                if (DrawnQuestions.ContainsKey(z + ":" + QuestionType))
                {
                    Debug.Log("Key alrdy listed: " + z + ":" + QuestionType);
                }
                else
                {
                    freeQuestions.Add(z);
                }
            }
            for (int a = 0; a < MaxCount; a++)
            {
                System.Random rnd = new System.Random();
                // This assumes the category has at least MaxCount unused entries. If freeQuestions
                // is empty, Next(0) returns 0 and freeQuestions[0] throws.
                int pick = rnd.Next(freeQuestions.Count);
                Debug.Log("Local Question index: " + pick);
                // freeQuestions holds the real question indices that are still free, so pick is a
                // position in freeQuestions. Removing that position afterwards stops questionIndex
                // being drawn twice in this batch.
                int questionIndex = freeQuestions[pick]; //since we are using a local list the index equals the actual index stored.
                FinalTestQuestions FTQ = new FinalTestQuestions();
                FTQ.category = QuestionType;
                PrepareGameQuestions(QuestionType, questionIndex);
                // Types below 6 are the text categories and -5, whose full content is copied into
                // the entry. Sign entries keep only the prompt, the sign index and the pool size;
                // their distractors are chosen when the question is first shown.
                if (QuestionType < 6)
                {
                    FTQ.Alternatives = UTQAlternatives;
                    FTQ.Answere = UTQAnswere;
                    FTQ.Question = UTQQuestion;
                    FTQ.QuestionImage = UTQQuestionImage;
                    FTQ.ImageQuestion = false;
                    FTQ.category = QuestionType;
                    FTQ.NumberOfQstInCategory = UTQsize;
                    FTQ.isTestQuestion = test;
                    // -1 marks the question as not answered yet.
                    FTQ.chosenAnswere = -1;
                }
                else
                {
                    FTQ.ImageQuestion = true;
                    ImageQuestionType = QuestionType;
                    FTQ.Question = UTQQuestion;
                    FTQ.imgQuestionNumber = questionIndex;
                    FTQ.category = QuestionType;
                    FTQ.NumberOfQstInCategory = UTQsize;
                    FTQ.chosenAnswere = -1; 
                }
                // Add throws if the same index and type are drawn twice; the removal below
                // prevents that within a slot, and the freeQuestions filter prevents it across
                // slots.
                DrawnQuestions.Add(questionIndex + ":" + QuestionType, true);
                FinalTestQuestionSet.Add(FTQ);
                freeQuestions.RemoveAt(pick);
            }
        }
    }
    /// <summary>
    /// Integer division runs first: a 1920-pixel screen gives 1920/100 = 19, times 6 = 114, not
    /// 115.2.
    /// </summary>
    void CalculateHeaderSize() {
        HeaderSize = Screen.height / 100 * 6; // it is always 6% of hight of total screen
    }
    /// <summary>
    /// Chooses what this load of the scene shows. With a saved final-test list and the test not
    /// done, it shows the overview or the current question; once done, it shows either one graded
    /// question for inspection or the result panel. Without a list, it reads the settings and
    /// either builds a new final test or shows a practice question.
    /// </summary>
    void Start()
    {
        CalculateHeaderSize();
        if (StaticFunctions.doListExist())
        {
            if (!StaticFunctions.FinalTestDone)
            {
                if (StaticFunctions.DisplayOverview)
                {
                    CreatOverviewView(HeaderSize);
                }
                else
                {
                    
                    FinalTestQuestions q = null;
                    // Before grading, the question comes from the live list; after EndFinalTest
                    // has run (EndedTest), it comes from the graded list, whose entries carry the
                    // stored answer and result.
                    if (!StaticFunctions.EndedTest)
                    {
                        q = StaticFunctions.GetCurrentQuestion();
                    }
                    else
                    {
                        Debug.Log("Is a compleated question " + StaticFunctions.FinalTestQuestionNumber);
                        q = StaticFunctions.CorectedSavedList[StaticFunctions.FinalTestQuestionNumber];
                    }

                    Debug.Log("Got an FinalTestQuestion: " + q.Question + " Is image Question: " + q.ImageQuestion);
                    if (q.ImageQuestion)
                    {
                        CreatImageQuestion(HeaderSize, q);
                    }
                    else
                    {
                        CreatQuestion(HeaderSize, q);
                    }
                }
            }
            else
            {

                // InspectQuestion is set by tapping a cell on the result panel; otherwise a
                // finished test shows the result panel.
                if (StaticFunctions.InspectQuestion)
                {
                    FinalTestQuestions q = null;
                    if (!StaticFunctions.EndedTest)
                    {
                        q = StaticFunctions.GetCurrentQuestion();
                    }
                    else
                    {
                        Debug.Log("Is a compleated question#2");
                        q = StaticFunctions.CorectedSavedList[StaticFunctions.FinalTestQuestionNumber];
                    }
                    Debug.Log("Inspect Question: " + q +"NUM: "+ StaticFunctions.FinalTestQuestionNumber);
                    if (q.ImageQuestion)
                    {
                        Debug.Log("Image Questions are expermiental");
                        CreatImageQuestion(HeaderSize, q);
                    }
                    else
                    {
                        CreatQuestion(HeaderSize, q);
                    }
                }
                else
                {

                    EndFinalTest();
                }
            }
        }
        else
        {
            LoadeSettings();
            // Building the test resets the practice score and used list, saves the 70 drawn
            // questions, starts at question 0 and sets up the per-question answer, mark and result
            // lists before reloading; the reload then finds the saved list and shows question 0
            // through the branch above.
            if (QuestionType == 14)//This is where we handle load of questions for final test.
            {
                PlayerPrefs.SetInt("score", 0);
                PlayerPrefs.SetString("UsedQuestions", string.Empty);
                GetFinalTestQuestions();
                StaticFunctions.SaveList(FinalTestQuestionSet);
                StaticFunctions.FinalTestQuestionNumber = 0;
                StaticFunctions.GenerateFacit();
                StaticFunctions.GenerateMarkList();
                StaticFunctions.GenerateAnsweredList();
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
               
            }
            else {
                // Practice mode clears the final-test index and saved list before building its
                // single question.
                StaticFunctions.FinalTestQuestionNumber = 0;
                StaticFunctions.resetList();
                if (!useImageQuestion)//Load a normal question
                {
                    CreatQuestion(HeaderSize);
                }
                else //Load a Image Question
                {
                    CreatImageQuestion(HeaderSize);
                }
            }

        }
    }

    
	/// <summary>
	/// While a final test is running and not yet done, the time check runs every frame; when
	/// ChekTimeRequierment returns false, gotoEndFinalTest marks the test done and reloads, which
	/// stops further checks.
	/// </summary>
	void Update () {
        if (!StaticFunctions.FinalTestDone)
        {
            if (StaticFunctions.FinalTestStarted)
            {
                if (!StaticFunctions.ChekTimeRequierment())
                {
                    gotoEndFinalTest();
                }
            }
        }
	}


    /// <summary>
    /// Places the question picture below the header and returns the header grown by the space the
    /// picture takes, so CreatQuestion lays out the prompt beneath it. Example on a 1000-pixel
    /// screen with header 60: StartWindowScreen 940, StartWindowSize 470, toMove 30; a 300-high
    /// picture moves up by 500 - 150 - 30 = 320, and the returned header is 60 + 300 - 30 = 330.
    /// Without a picture the header comes back unchanged.
    /// </summary>
    private int createImage(int header = 0, FinalTestQuestions quest = null)//this also increments the headerheight so that the other questions will appear in the empty space.
    {

        if (quest != null)
        {
            // A final-test entry's picture replaces the working picture, so an entry without one
            // clears any picture left over from preparation.
            try
            {
                UTQQuestionImage = quest.QuestionImage;
            }
            catch { }
        }
        if (UTQQuestionImage != null)
        {
            GameObject newImage = Instantiate(ImagePrefab);
            // The enlarged copy is created next to the inline picture, and both get toogleImage as
            // listener, so tapping either the small or the enlarged picture switches the view.
            newHiddenImage = Instantiate(HiddenQuestionImage);
            newHiddenImage.transform.SetParent(canvas.transform, false);
            foreach (Transform item in newImage.GetComponent<Transform>())
            {
                if (item.name == "Image")
                {
                    item.GetComponent<Image>().sprite = UTQQuestionImage;

                    newImage.transform.SetParent(canvas.transform, false);

                    int StartWindowScreen = Screen.height - header;
                    int TotalScreen = Screen.height / 2;
                    int StartWindowSize = StartWindowScreen / 2;
                    int toMove = TotalScreen - StartWindowSize;
                    RectTransform rt = (RectTransform)newImage.transform;
                    float imageSize = rt.rect.height;
                    Debug.Log("Image Size: " + imageSize);
                    float PlaceHere = imageSize / 2;
                    float ToMove = TotalScreen - PlaceHere - toMove;
                    newImage.GetComponent<Button>().onClick.AddListener(toogleImage);
                    newImage.GetComponent<Transform>().localPosition = new Vector3(newImage.GetComponent<Transform>().localPosition.x, newImage.GetComponent<Transform>().localPosition.y + (ToMove), newImage.GetComponent<Transform>().localPosition.z);

                    header += (int)(imageSize - toMove);

                    foreach (Transform nI in newHiddenImage.GetComponent<Transform>())
                    {
                        if (nI.name == "Image")
                        {
                            nI.GetComponent<Image>().sprite = UTQQuestionImage;
                        }

                    }
                    newHiddenImage.GetComponent<Button>().onClick.AddListener(toogleImage);
                    newHiddenImage.SetActive(false);
                }

            }
        }
        return header;
    }
    /// <summary>
    /// Builds a sign question: the prompt panel under the header, then the sign grid and the
    /// footer. Unlike CreatQuestion it places no picture, so the prompt starts right under the
    /// header.
    /// </summary>
    private void CreatImageQuestion(int header = 0, FinalTestQuestions quest = null)
    {



        GameObject Quest = Instantiate(Question);
        Quest.transform.SetParent(canvas.transform, false);
        int StartWindowScreen = Screen.height - header;

        foreach (Transform item in Quest.GetComponent<Transform>())
        {
            if (item.name == "Text")
            {
                if (quest == null)
                {
                    item.GetComponent<Text>().text = UTQQuestion;
                }
                else
                {
                    item.GetComponent<Text>().text = quest.Question;
                }
            }
        }

        float quesitonSize = Quest.GetComponent<RectTransform>().sizeDelta.y;

        int Len = 0;
        if (quest == null)
        {
            Len = UTQQuestion.Length;
        }
        else
        {
            // During a running test a stored answer is restored so the earlier choice can be
            // highlighted; 100 in AnsweredList means the correct sign was chosen and is mapped
            // back to the entry's answer index. After grading, EndedTest skips this and the graded
            // entry's own chosenAnswere is used.
            if (!StaticFunctions.EndedTest && StaticFunctions.AnsweredList[StaticFunctions.FinalTestQuestionNumber] != -1)
            {
                quest.chosenAnswere = StaticFunctions.AnsweredList[StaticFunctions.FinalTestQuestionNumber];
                if (StaticFunctions.AnsweredList[StaticFunctions.FinalTestQuestionNumber] == 100) //correct was given --> we ourselv's does not choose one.
                {
                    quest.chosenAnswere = quest.Answere;
                }
                Debug.Log("Shosen Image answere###: " + quest.chosenAnswere);
            }
            if (quest.chosenAnswere == 100) //correct was given --> we ourselv's does not choose one.
            {
                quest.chosenAnswere = quest.Answere;
            }
            Len = quest.Question.Length;
        }
        // Each prompt character beyond ten adds 1.2 units of height, so a 60-character prompt
        // grows by 60 units.
        if (Len > 10)
        {
            quesitonSize = quesitonSize + ((Len - 10) * 1.2f);
            Quest.GetComponent<RectTransform>().sizeDelta = new Vector2(Quest.GetComponent<RectTransform>().sizeDelta.x, quesitonSize);
        }

        int TotalScreen = Screen.height / 2;
        int StartWindowSize = StartWindowScreen / 2;
        int toMove = TotalScreen - StartWindowSize;
        // Moves the prompt so its top edge sits header units below the top of the screen. Example
        // on a 1000-pixel screen with header 114: StartWindowScreen/2 is 443 and toMove 57, so a
        // 100-high prompt moves up 443 - 50 - 57 = 336 and spans 286 to 386, with the screen top
        // at 500.
        Quest.GetComponent<Transform>().localPosition = new Vector3(Quest.GetComponent<Transform>().localPosition.x, Quest.GetComponent<Transform>().localPosition.y + (StartWindowScreen / 2) - (quesitonSize / 2f) - toMove, Quest.GetComponent<Transform>().localPosition.z);


        // The grid gets the header plus the prompt height as the space already used above it.
        ImageCreatButtons(quesitonSize + header, quest);
        CreatFotter();
    }
    /// <summary>
    /// Builds a text question: optional picture, prompt, answer buttons and footer, each laid out
    /// below what came before. createImage runs before the prompt is positioned, so the prompt uses
    /// the header as enlarged by the picture.
    /// </summary>
    private void CreatQuestion(int header = 0, FinalTestQuestions quest = null)
    {



        GameObject Quest = Instantiate(Question);
        Quest.transform.SetParent(canvas.transform, false);

        header = createImage(header, quest);

        int StartWindowScreen = Screen.height - header;

        foreach (Transform item in Quest.GetComponent<Transform>())
        {
            if (item.name == "Text")
            {
                if (quest == null)
                {
                    item.GetComponent<Text>().text = UTQQuestion;
                }
                else
                {
                    item.GetComponent<Text>().text = quest.Question;
                }
            }
        }

        float quesitonSize = Quest.GetComponent<RectTransform>().sizeDelta.y;

        int Len = 0;
        if (quest == null)
        {
            Len = UTQQuestion.Length;
        }
        else
        {
            // Same restore as in CreatImageQuestion, done before CreatButtons reads chosenAnswere
            // for its highlight.
            if (!StaticFunctions.EndedTest && StaticFunctions.AnsweredList[StaticFunctions.FinalTestQuestionNumber] != -1)
            {
                quest.chosenAnswere = StaticFunctions.AnsweredList[StaticFunctions.FinalTestQuestionNumber];
                Debug.Log("Shosen answere###: " + quest.chosenAnswere);
                if (StaticFunctions.AnsweredList[StaticFunctions.FinalTestQuestionNumber] == 100) //correct was given --> we ourselv's does not choose one.
                {
                    quest.chosenAnswere = quest.Answere;
                }
            }
            Len = quest.Question.Length;
        }
        if (Len > 10)
        {
            quesitonSize = quesitonSize + ((Len - 10) * 1.2f);
            Quest.GetComponent<RectTransform>().sizeDelta = new Vector2(Quest.GetComponent<RectTransform>().sizeDelta.x, quesitonSize);
        }

        int TotalScreen = Screen.height / 2;
        int StartWindowSize = StartWindowScreen / 2;
        int toMove = TotalScreen - StartWindowSize;
        Quest.GetComponent<Transform>().localPosition = new Vector3(Quest.GetComponent<Transform>().localPosition.x, Quest.GetComponent<Transform>().localPosition.y + (StartWindowScreen / 2) - (quesitonSize / 2f) - toMove, Quest.GetComponent<Transform>().localPosition.z);


        CreatButtons(quesitonSize + header, quest);
        CreatFotter();
    }
    /// <summary>
    /// Fills the sign grid: one random child, named "1" to "4", shows the correct sign and the rest
    /// show distractors from the same sign array. For a final-test entry the distractors are drawn
    /// once and stored in quest.AlternativeSighns, so later visits show the same distractors while
    /// the correct position is redrawn on every load. In practice mode taps go to Correct and
    /// wrong, in a running test to FinalTestCorrect and FinalTestWrong, and during inspection
    /// buttons are only coloured.
    /// </summary>
    private void ImageCreatButtons(float header = 0, FinalTestQuestions quest = null)
    {
        List<int> Randomset = new List<int>();
        int NotQuestionSpace = Screen.height / 100 * 10; // fotter size
        if (quest != null)
        {
            ImageQuestionType = quest.category;
            UTQsize = quest.NumberOfQstInCategory;
            // Seeding Randomset with the correct sign keeps it out of the distractor draws.
            Randomset.Add(quest.imgQuestionNumber);
        }
        else
        {
            Randomset.Add(LoadedQuestionToUse);
        }
        Debug.Log("Creating ImageButton");
        int StartWindowScreen = Screen.height - (int)header;
        int Identifyer = 0;
        int buttonsize = StartWindowScreen;
        GameObject buttons = Instantiate(ImageQuestion);
        buttons.transform.SetParent(canvas.transform, false);
        System.Random rnd = new System.Random();
        // Next(1, 5) gives 1 to 4, compared as a string with the child names.
        int CorIndex = rnd.Next(1, 5);
        string correctButton = "" + CorIndex;
        signs = GetComponent<SignsKeeper>();
        string correctName = "";
        if (quest == null)
        {
            correctName = getSignByType(LoadedQuestionToUse).name;
        }
        else
        {
            correctName = getSignByType(quest.imgQuestionNumber).name;
        }

        int cur_counter = 0;
        // Set when this call starts a new AlternativeSighns list, so later children keep drawing
        // instead of reading the list being built.
        bool quest_Alternative_Empty = false;
        for (int a = 0; a < buttons.GetComponent<Transform>().childCount; a++)
        {
            Transform tr = buttons.GetComponent<Transform>().GetChild(a);
            Debug.Log("Child name: " + tr.name);
            if (quest != null)
            {
                if (quest.chosenAnswere == a)
                {
                    Debug.Log("Shosen Image answere :: " + quest.chosenAnswere);
                }
            }
            if (correctButton == tr.name)
            {
                if (quest == null)
                {
                    tr.GetComponent<Image>().sprite = getSignByType(LoadedQuestionToUse);
                }
                else
                {
                    tr.GetComponent<Image>().sprite = getSignByType(quest.imgQuestionNumber);
                }
                Debug.Log("Found the correct image! " + CorIndex + "Name: " + correctName);

                {
                    if (!StaticFunctions.InspectQuestion)
                    {
                        if (quest == null)
                        {
                            tr.GetComponent<Button>().onClick.AddListener(Correct);
                        }
                        else
                        {
                            tr.GetComponent<Button>().onClick.AddListener(FinalTestCorrect);
                            if (quest.chosenAnswere == quest.Answere)
                            {
                                tr.GetComponent<Transform>().GetChild(0).GetComponent<Image>().color = new Color(1, 0, 1, 1);//Magenta Color
                            }
                        }
                    }
                    else
                    {
                        tr.GetComponent<Image>().color = Color.green;
                        tr.GetComponent<Transform>().GetChild(0).GetComponent<Image>().color = new Color(1, 0, 1, 1);//Magenta Color
                    }
                }
                Buttons.Add(tr.name, tr.GetComponent<Transform>());
            }
            else
            {
                bool rnd_image = true;
                int wrongSign = 0;
                // Stored distractors are read in order; cur_counter both walks that list and
                // numbers the wrong buttons from 1.
                if (quest != null && quest.AlternativeSighns != null && !quest_Alternative_Empty)
                {
                    rnd_image = false;
                    wrongSign = quest.AlternativeSighns[cur_counter];
                    cur_counter++;
                }
                if (rnd_image)
                {
                    // Distractors are drawn from 1 to UTQsize-1, so index 0 is never a distractor.
                    // The loop rerolls repeats and, when the correct sign has an entry in
                    // ForbidenCombinations, any sign whose name is listed there; it exits once a
                    // draw passes both checks.
                    wrongSign = rnd.Next(1, UTQsize);
                    while(Randomset.Contains(wrongSign) || StaticFunctions.ForbidenCombinations.ContainsKey(correctName))
                    {
                        if(Randomset.Contains(wrongSign))
                        {
                            wrongSign = rnd.Next(1, UTQsize);
                        }
                        else
                        {
                            List<string> ForbidenCombicationForThis = StaticFunctions.ForbidenCombinations[correctName];
                            if (ForbidenCombicationForThis.Contains(getSignByType(wrongSign).name))
                            {
                                wrongSign = rnd.Next(1, UTQsize);
                            }
                            else
                            {
                                break;
                            }
                        }
                        
                    }
                    Randomset.Add(wrongSign);
                    // The first distractor of an entry without stored ones starts its list, and
                    // each later one is appended, so the list ends up in child order.
                    if (quest != null)
                    {
                        if (cur_counter == 0)
                        {
                            quest.AlternativeSighns = new List<int>();
                            quest_Alternative_Empty = true;
                        }
                        quest.AlternativeSighns.Add(wrongSign);
                        cur_counter++;
                    }
                }
                // In a final test the wrong button is named by cur_counter (1 to 3), the number
                // FinalTestWrong stores and the highlight check below compares against; in
                // practice it is named by child position.
                if (PlayerPrefs.GetInt("Type") == 14)
                {
                    tr.GetComponent<Button>().name = "WrongAnswere" + cur_counter;
                }
                else
                {
                    tr.GetComponent<Button>().name = "WrongAnswere" + a;
                }
                if (!StaticFunctions.InspectQuestion)
                {
                    if (quest == null)
                    {
                        tr.GetComponent<Button>().onClick.AddListener(() => { wrong(tr.name); });
                    }
                    else
                    {
                        tr.GetComponent<Button>().onClick.AddListener(() => { FinalTestWrong(tr.GetComponent<Button>().name); });
                        if (quest.chosenAnswere == cur_counter)
                        {
                            tr.GetComponent<Transform>().GetChild(0).GetComponent<Image>().color = new Color(1, 0, 1, 1);//Magenta Color
                        }
                    }
                }
                else
                {
                    Debug.Log("Qans: " + quest.chosenAnswere + "Chosen: " + cur_counter);
                    // In inspection every distractor is red, and the one chosen earlier also gets
                    // the magenta marker on its first child.
                    if (quest.chosenAnswere == (cur_counter))
                    {
                        tr.GetComponent<Image>().color = Color.red;
                        tr.GetComponent<Transform>().GetChild(0).GetComponent<Image>().color = new Color(1, 0, 1, 1);//Magenta Color
                    }
                    else
                    {
                        tr.GetComponent<Image>().color = Color.red;
                    }
                }
                Buttons.Add(tr.name, tr.GetComponent<Transform>());
                
                Debug.Log("Adding incorrect button named: " + tr.GetComponent<Button>().name);
                tr.GetComponent<Image>().sprite = getSignByType(wrongSign);
            }
        }
        // Height is the free space below the header minus two footer heights, and with Identifyer
        // 0 the grid moves down by half the screen minus half the free space, then up by half a
        // footer. Example: 1000-pixel screen, header 200, footer 100: free space 800, height 600,
        // shift -(500 - 400) + 50 = -50.
        buttons.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (buttonsize) - (NotQuestionSpace * 2));//Take space from the fotter AND the question
        buttons.GetComponent<Transform>().localPosition = new Vector3(buttons.GetComponent<Transform>().localPosition.x, buttons.GetComponent<Transform>().localPosition.y + (buttonsize * Identifyer) - ((Screen.height / 2) - (buttonsize / 2)) + (NotQuestionSpace / 2), buttons.GetComponent<Transform>().localPosition.z);
    }
    /// <summary>
    /// Creates one stacked button per alternative, bottom-up from just above the footer, names the
    /// correct one CorrectAnswere and the others WrongAnswere plus their index, and wires or
    /// colours them by mode. For a final-test entry, the entry's alternatives and answer replace
    /// the working copy first.
    /// </summary>
    private void CreatButtons(float header = 0, FinalTestQuestions quest = null)
    {
        //This functions creats the buttons at the bottom of the screen.
        int NotQuestionSpace;
        NotQuestionSpace = Screen.height / 100 * 10; // fotter size
        if (quest != null)
        {
            UTQAlternatives = quest.Alternatives;
            UTQAnswere = quest.Answere;
        }

        int StartWindowScreen = Screen.height - NotQuestionSpace - (int)header;
        int numero = 0;//numeró
        List<Text> alternativeTexts = new List<Text>();
        for (; numero < UTQAlternatives.Length; numero++)
        {
            GameObject newButton = Instantiate(button);
            newButton.transform.SetParent(canvas.transform, false);
            // Integer division happens before the 0.8 factor. Example: 1000-pixel screen, footer
            // 100 and header 300 leave 600; three alternatives give 200 * 0.8 = 160 per step.
            float buttonsize = (StartWindowScreen / UTQAlternatives.Length) * 0.8f;
            // Each button is 2 units taller than its step, so neighbours overlap by 2.
            newButton.GetComponent<RectTransform>().sizeDelta = new Vector2(0, buttonsize + 2); 
            // In the example above, button n is centred at 160n - (500 - 80) + 100, so button 0
            // sits at -320 with its lower edge at about -400, the top of a 100-high footer.
            newButton.GetComponent<Transform>().localPosition = new Vector3(newButton.GetComponent<Transform>().localPosition.x, newButton.GetComponent<Transform>().localPosition.y + (buttonsize * numero) - ((Screen.height / 2) - (buttonsize / 2f)) + (NotQuestionSpace), newButton.GetComponent<Transform>().localPosition.z);
            newButton.GetComponent<Transform>().GetComponentInChildren<Text>().text = UTQAlternatives[numero];
            alternativeTexts.Add(newButton.GetComponent<Transform>().GetComponentInChildren<Text>());
            if (quest != null)
            {
                // The chosen alternative turns blue and its "Selection (1)" child gets the magenta
                // marker, so the player sees the earlier choice when returning to the question.
                if (quest.chosenAnswere == numero)
                {
                    Debug.Log("Shosen answere: " + quest.chosenAnswere);
                    newButton.GetComponent<Image>().color = Color.blue;
                    for (int u = 0; u < newButton.GetComponent<Transform>().childCount; u++)
                    {
                        Debug.Log("Name: " + newButton.GetComponent<Transform>().GetChild(u).name);
                        if (newButton.GetComponent<Transform>().GetChild(u).name == "Selection (1)")
                        {
                            Debug.Log("Enabled!");
                            newButton.GetComponent<Transform>().GetChild(u).GetComponent<Image>().color = new Color(1, 0, 1, 1);//Magenta Color
                        }
                    }
                }
            }
            
            // FinalTestWrong later reads the last character of a wrong button's name as the chosen
            // index, which works while the alternatives number fewer than ten.
            if (numero == UTQAnswere)//Corect button
            {
                newButton.name = "CorrectAnswere";
                if (!StaticFunctions.InspectQuestion)
                {
                    if (quest == null)
                    {
                        newButton.GetComponent<Button>().onClick.AddListener(Correct);
                    }
                    else
                    {
                        newButton.GetComponent<Button>().onClick.AddListener(FinalTestCorrect);
                    }
                }
                else
                {
                    newButton.GetComponent<Image>().color = Color.green;
                }
                Buttons.Add(newButton.name, newButton.GetComponent<Transform>());
            }
            else
            {
                newButton.name = "WrongAnswere" + numero;
                if (!StaticFunctions.InspectQuestion)
                {
                    if (quest == null)
                    {
                        newButton.GetComponent<Button>().onClick.AddListener(() => { wrong(newButton.name); });
                    }
                    else
                    {
                        newButton.GetComponent<Button>().onClick.AddListener(() => { FinalTestWrong(newButton.name); });

                    }
                }
                else
                {
                    // During inspection the wrong alternative chosen earlier turns blue and the
                    // other wrong ones red, while the correct one is green.
                    if (quest.chosenAnswere == numero)
                    {
                        newButton.GetComponent<Image>().color = Color.blue;
                    }
                    else
                    {
                        newButton.GetComponent<Image>().color = Color.red;
                    }
                }
                Buttons.Add(newButton.name, newButton.GetComponent<Transform>());
            }


        }
        // Font sizes are evened out after a short wait, once the best-fit text has been laid out.
        StartCoroutine(TextSizeChek(alternativeTexts));
    }
    /// <summary>
    /// Reads the size each Text actually used under best fit and sets every text to the smallest,
    /// so all alternatives share one font size. Example: used sizes 24, 18 and 30 give 18 for all
    /// three; capping resizeTextMaxSize keeps best fit from growing them again.
    /// </summary>
    public IEnumerator TextSizeChek(List<Text> editText)
    {
        yield return new WaitForSeconds(0.01f);
        int sizeTS = 0;
        int MinSize = 10000;
        for (int i = 0; i < editText.Count; i++)
        {
            sizeTS = editText[i].cachedTextGenerator.fontSizeUsedForBestFit;
            if (sizeTS < MinSize)
            {
                MinSize = sizeTS;
            }
        }
        for (int e = 0; e < editText.Count; e++)
        {
            editText[e].fontSize = MinSize;
            editText[e].resizeTextMaxSize = MinSize;
        }
    }

    /// <summary>
    /// Toggles the mark of the current final-test question in MarkedList and swaps the footer's
    /// Flag sprite to match; the overview reads MarkedList to draw its flag sprites.
    /// </summary>
    private void FlagButton(GameObject gm)
    {
        for (int b = 0; b < gm.GetComponent<Transform>().childCount; b++)
        {
            if (gm.GetComponent<Transform>().GetChild(b).name == "Flag")
            {
                if (StaticFunctions.MarkedList[StaticFunctions.FinalTestQuestionNumber])
                {
                    StaticFunctions.MarkedList[StaticFunctions.FinalTestQuestionNumber] = false;
                    gm.GetComponent<Transform>().GetChild(b).GetComponent<Image>().sprite = unFlag;
                    Debug.Log("unFlaged Question: " + StaticFunctions.FinalTestQuestionNumber);
                }
                else
                {
                    StaticFunctions.MarkedList[StaticFunctions.FinalTestQuestionNumber] = true;
                    gm.GetComponent<Transform>().GetChild(b).GetComponent<Image>().sprite = Flag;
                    Debug.Log("Flaged Question: " + StaticFunctions.FinalTestQuestionNumber);
                }
            }
        }
    }
    /// <summary>
    /// SetAsLastSibling draws the panel after its siblings, so it covers the question.
    /// </summary>
    private void DisplayCansleVarning()
    {
        Varning.SetActive(true);
        Varning.GetComponent<Transform>().SetAsLastSibling();
    }
    public void HideCansleVarning()
    {
        Varning.SetActive(false);
    }
    /// <summary>
    /// Aborts a final test: sets every StaticFunctions flag and list the test uses back to its
    /// starting value, saves no score or statistics, and loads scene 0.
    /// </summary>
    public void CansleTest()
    {
        StaticFunctions.DisplayOverview = false;
        StaticFunctions.FinalTestDone = false;
        StaticFunctions.InspectQuestion = false;
        StaticFunctions.totalPoints = 0;
        StaticFunctions.MarkedList = new List<bool>();
        StaticFunctions.ResetFacit();
        StaticFunctions.resetList();
        StaticFunctions.CorectedSavedList = new List<FinalTestQuestions>();
        StaticFunctions.FinalTestStarted = false;
        StaticFunctions.EndedTest = false;
        StaticFunctions.UserQuestionListLoaded = false;
        StaticFunctions.AnsweredList = new List<int>();
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Builds the footer for the current mode and wires its buttons by child name: Flag toggles the
    /// mark, overblick opens the overview, Tillbaka opens the result view and Avbryt shows the
    /// abort panel. Children the chosen prefab lacks are simply not wired.
    /// </summary>
    private void CreatFotter()
    {
        GameObject Fott;
        if (StaticFunctions.FinalTestStarted)
        {
            if (!StaticFunctions.InspectQuestion)
            {
                Fott = Instantiate(fotter);
            }
            else
            {
                Fott = Instantiate(fotter_end);
            }
        }
        else
        {
            Fott = Instantiate(Normalfotter);
        }

        Fott.transform.SetParent(canvas.transform, false);
        bool Markked = false;
        // MarkedList is only read during a final test, where it holds one entry per question.
        if (StaticFunctions.FinalTestStarted)
        {
            Markked = StaticFunctions.MarkedList[StaticFunctions.FinalTestQuestionNumber];
        }
        for (int i = 0; i < Fott.GetComponent<Transform>().childCount; i++)
        {
            if (Fott.GetComponent<Transform>().GetChild(i).name == "Flag")
            {
                // The lambda captures Fott, so the flag button swaps the sprite on its own footer.
                Fott.GetComponent<Transform>().GetChild(i).GetComponent<Button>().onClick.AddListener(() => { FlagButton(Fott); });
                if (Markked)
                {
                    Fott.GetComponent<Transform>().GetChild(i).GetComponent<Image>().sprite = Flag;
                }

            }
            if (Fott.GetComponent<Transform>().GetChild(i).name == "overblick")
            {
                Fott.GetComponent<Transform>().GetChild(i).GetComponent<Button>().onClick.AddListener(DisplayOvewrview);
            }
            if (Fott.GetComponent<Transform>().GetChild(i).name == "Tillbaka")
            {
                Fott.GetComponent<Transform>().GetChild(i).GetComponent<Button>().onClick.AddListener(DisplayEndview);
            }
            if (Fott.GetComponent<Transform>().GetChild(i).name == "Avbryt")
            {
                Fott.GetComponent<Transform>().GetChild(i).GetComponent<Button>().onClick.AddListener(DisplayCansleVarning);
            }
        }
        
        float ScreenHeigh = Screen.height;
        float FotterSize = Screen.height / 100 * 10;
        // The footer is a tenth of the screen high and centred half its height above the bottom:
        // on a 1000-pixel screen it is 100 high at -450, spanning -500 to -400.
        Fott.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (ScreenHeigh / 10));

        

        Fott.GetComponent<Transform>().localPosition = new Vector3(Fott.GetComponent<Transform>().localPosition.x, -(ScreenHeigh / 2) + (FotterSize / 2), Fott.GetComponent<Transform>().localPosition.z);

        Debug.Log("Fotter Position: " + Fott.GetComponent<Transform>().localPosition.y + " Height: " + ScreenHeigh + " midle: " + ScreenHeigh/2 + " fotter rl Size: " + FotterSize);
        
        
    }

    /// <summary>
    /// Shows the result view by marking the test done. totalPoints is zeroed because EndFinalTest
    /// recounts it through BuildQuestionList on every build, so a second visit would otherwise
    /// count the points twice.
    /// </summary>
    private void DisplayEndview()
    {
        Debug.Log("Requested to display end view");
        StaticFunctions.DisplayOverview = false;
        StaticFunctions.InspectQuestion = false;
        StaticFunctions.FinalTestDone = true;
        StaticFunctions.totalPoints = 0;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Start shows the overview grid instead of a question while DisplayOverview is set and the
    /// test is not done.
    /// </summary>
    private void DisplayOvewrview()
    {
        StaticFunctions.DisplayOverview = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    /// <summary>
    /// Stores 100 as the answer, a value outside the alternative indices that stands for the
    /// correct choice; the question views map it back to the entry's answer.
    /// </summary>
    private void FinalTestCorrect()
    {
        Debug.Log("CORRECT!!!");
        StaticFunctions.SetFacitValue(true);
        StaticFunctions.AnsweredList[StaticFunctions.FinalTestQuestionNumber] = 100;
        FinalTestNextQuestion();
    }

    /// <summary>
    /// Takes the chosen index from the last character of the button name, so "WrongAnswere2" stores
    /// 2. A name not ending in a digit stores nothing, but the result is still recorded as wrong
    /// and the test moves on.
    /// </summary>
    private void FinalTestWrong(string name)
    {
        Debug.Log("WRONG!!!" + name);
        char d = name[(name.Length-1)];
        int ans = -1;
        if (d >= '0' && d <= '9')
        {
            ans = d - '0';
            Debug.Log("WRONG ID is" + ans);
            StaticFunctions.AnsweredList[StaticFunctions.FinalTestQuestionNumber] = ans;
        }
        StaticFunctions.SetFacitValue(false);
        FinalTestNextQuestion();
    }

    /// <summary>
    /// Advances to the next question; after the seventieth, the last of the set built by
    /// GetFinalTestQuestions, it opens the overview instead, from which the player ends the test.
    /// </summary>
    private void FinalTestNextQuestion()
    {
        StaticFunctions.FinalTestQuestionNumber++;
        if (StaticFunctions.FinalTestQuestionNumber >= 70)
        {
            Debug.Log("Last Test Question Loaded!!!");
            DisplayOvewrview();
        }
        else
        {
            Debug.Log("Loading Question: " + StaticFunctions.FinalTestQuestionNumber);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// Used by result-panel cells: with FinalTestDone already set, the reload takes Start's inspect
    /// branch, and since EndedTest is set the question is read from the graded list at this index.
    /// </summary>
    private void InspectSelectedQuestion(int Question)
    {
        Debug.Log("Requested to inspect Question: " + Question);
        StaticFunctions.FinalTestQuestionNumber = Question;
        StaticFunctions.DisplayOverview = false;
        StaticFunctions.InspectQuestion = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Used by overview cells: clearing DisplayOverview makes the reload show the chosen question
    /// instead of the grid.
    /// </summary>
    private void DisplaySelectedQuestion(int Question)
    {
        Debug.Log("Requested to display Question: " + Question);
        StaticFunctions.FinalTestQuestionNumber = Question;
        StaticFunctions.DisplayOverview = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Called by the timer check in Update and by the overview's END button; the reload then shows
    /// the result panel.
    /// </summary>
    private void gotoEndFinalTest()
    {
        StaticFunctions.FinalTestDone = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    /// <summary>
    /// Counts wrong answers per category over the graded list and saves a statistics string: a
    /// "category:count|" field for each category 0 to 15, then the date and the points, followed by
    /// up to SavedStatistics earlier records joined with £. Example: two misses in category 3, one
    /// in 7 and 50 points give "0:0|1:0|2:0|3:2|...|7:1|...|15:0|date|50", with the older records
    /// after it.
    /// </summary>
    private void calculateStatistics()
    {
        string[] elementsIn = StaticFunctions.GetStatistics();
        // Keys 0 to 15 cover every category a graded entry can carry (1 to 12), since reading a
        // missing key from the dictionary would throw.
        Dictionary<int, int> FailsPerCategory = new Dictionary<int, int>() {{ 0, 0}, { 1, 0}, { 2, 0}, { 3, 0}, { 4, 0}, { 5, 0}, { 6, 0}, { 7, 0}, { 8, 0}, { 9,0}, { 10, 0}, { 11, 0}, { 12, 0}, { 13, 0}, { 14, 0}, {15, 0}};//category, failvalue.
        for (int e = 0; e < StaticFunctions.CorectedSavedList.Count; e++)
        {
            if (!StaticFunctions.CorectedSavedList[e].Correct)
            {
                FailsPerCategory[StaticFunctions.CorectedSavedList[e].category] = FailsPerCategory[StaticFunctions.CorectedSavedList[e].category] + 1;
            }
        }
        //finding category with most errors 
        int f = 0;//temporry int
        int hardestCategory = 0;
        int errCount = 0;
        string result_string = string.Empty;
        // Only a strictly greater count replaces the leader, so ties keep the lower category, and
        // with no errors category 0 is reported.
        for (; f <= 15; f++)
        {
            result_string += "" + f + ":" + FailsPerCategory[f] +"|";
            if (FailsPerCategory[f] > errCount)
            {
                errCount = FailsPerCategory[f];
                hardestCategory = f;
            }
        }

        // In a .NET custom format the / is replaced by the current culture's date separator.
        string dateToDay = DateTime.Now.ToString("d/M/yyyy");

        result_string += dateToDay + "|" + StaticFunctions.totalPoints;

        Debug.Log("Test summary: Hardest Category: " + hardestCategory + " errors in category: " + errCount + " Date: " + dateToDay);
        
        Debug.Log("Test Result String: " + result_string);
        int num = 0;
        if (elementsIn != null)
        {
            for (; elementsIn.Length > num; num++)
            {
                // Once SavedStatistics earlier records are appended, num jumps past the end to
                // stop the loop, so the newest record plus at most SavedStatistics older ones are
                // kept.
                if (num >= StaticFunctions.SavedStatistics)
                {
                    num = elementsIn.Length + 1;
                }
                else
                {
                    result_string = result_string + "£" + elementsIn[num];
                }

            }
        }
        Debug.Log("all result string: " + result_string);

        PlayerPrefs.SetString("Statistics", result_string);
    }
    /// <summary>
    /// Leaves a finished test for the menu: saves totalPoints as FinalTestScore when it beats the
    /// stored one, writes the statistics, then clears the test state and loads scene 0. The
    /// statistics run before the reset because they read totalPoints.
    /// </summary>
    private void ToMenuFromFinalTest()
    {
        int oldScore = 0;
        try
        {
            oldScore = PlayerPrefs.GetInt("FinalTestScore");
        }
        catch { }
        
        if (oldScore < StaticFunctions.totalPoints)
        {
            Debug.Log("New highscore! " + StaticFunctions.totalPoints + " Points, Ols Score: " + oldScore);
            try
            {
                PlayerPrefs.SetInt("FinalTestScore", StaticFunctions.totalPoints);
            }
            catch { }
        }
        calculateStatistics();
        StaticFunctions.DisplayOverview = false;
        StaticFunctions.FinalTestDone = false;
        StaticFunctions.InspectQuestion = false;
        StaticFunctions.UserQuestionListLoaded = false;
        StaticFunctions.totalPoints = 0;
        StaticFunctions.MarkedList = new List<bool>();
        StaticFunctions.ResetFacit();
        StaticFunctions.resetList();
        StaticFunctions.CorectedSavedList = new List<FinalTestQuestions>();
        StaticFunctions.FinalTestStarted = false;
        StaticFunctions.EndedTest = false;
        StaticFunctions.AnsweredList = new List<int>();
        SceneManager.LoadScene(0);

    }

    /// <summary>
    /// Grades the test and builds the result panel. BuildQuestionList fills the graded list and
    /// totalPoints first, because the cells and texts below read them.
    /// </summary>
    private void EndFinalTest()
    {
        try
        {
            int a = PlayerPrefs.GetInt("UsageScore");
            PlayerPrefs.SetInt("UsageScore", a + 1);
        }
       catch { } //Increment Usage score
        BuildQuestionList();
        GameObject ResultPanel = Instantiate(FinalTestResult);
        ResultPanel.transform.SetParent(canvas.transform, false);
        int StartWindowScreen = Screen.height;
        StaticFunctions.EndedTest = true;
        Debug.Log("Final list: " + StaticFunctions.CorectedSavedList[0].Correct + " Sice: " + StaticFunctions.CorectedSavedList.Count);

        for (int i = 0; i < ResultPanel.GetComponent<Transform>().childCount; i++)
        {
            OverviewMap.Add(ResultPanel.GetComponent<Transform>().GetChild(i).name, i);
            Transform tf = ResultPanel.GetComponent<Transform>().GetChild(i);
            int num = -5; //-5 indicates that this is a text, -4 indicates check(s) not defined
            if (ResultPanel.GetComponent<Transform>().GetChild(i).name.Length < 3)
            {
                // Each cell's name is its zero-based index in the graded list, and its label shows
                // that plus one; Real_name is declared inside the loop, so each cell's lambda
                // inspects its own question.
                int Real_name = -5; // server as a check.
                Int32.TryParse(ResultPanel.GetComponent<Transform>().GetChild(i).name, out Real_name);
                num = i;
                tf.GetComponentInChildren<Text>().text = "" + (Real_name + 1);
                if (StaticFunctions.CorectedSavedList[Real_name].Correct)
                {
                    tf.GetComponent<Image>().sprite = Check;
                }
                else
                {
                    tf.GetComponent<Image>().sprite = Err;
                }
                tf.GetComponent<Button>().onClick.AddListener(() => { InspectSelectedQuestion(Real_name); });
            }
            else if (ResultPanel.GetComponent<Transform>().GetChild(i).name == "Menu")
            {
                tf.GetComponent<Button>().onClick.AddListener(ToMenuFromFinalTest);//loads a new lvl remove overview etc.
            }
            else if (ResultPanel.GetComponent<Transform>().GetChild(i).name == "Status")
            {
                // 52 correct out of the 65 graded questions selects the first status text; fewer
                // selects the second.
                if (StaticFunctions.totalPoints >= 52)
                {
                    ResultPanel.GetComponent<Transform>().GetChild(i).GetComponent<Text>().text = "Godkänd";
                }
                else
                {
                    ResultPanel.GetComponent<Transform>().GetChild(i).GetComponent<Text>().text = "Underkänd";
                }
            }
            else if (ResultPanel.GetComponent<Transform>().GetChild(i).name == "Points")
            {
                // The denominator matches the 65 graded questions.
                ResultPanel.GetComponent<Transform>().GetChild(i).GetComponent<Text>().text = "" + StaticFunctions.totalPoints + "/65";
            }
        }

        float panelSize = ResultPanel.GetComponent<RectTransform>().sizeDelta.y;

        int TotalScreen = Screen.height / 2;
        int StartWindowSize = StartWindowScreen / 2;
        int toMove = TotalScreen - StartWindowSize;
        // With StartWindowScreen equal to the screen height, toMove is 0, so the panel moves down
        // by half its height and its top edge lands where its centre was.
        ResultPanel.GetComponent<Transform>().localPosition = new Vector3(ResultPanel.GetComponent<Transform>().localPosition.x, ResultPanel.GetComponent<Transform>().localPosition.y + 0 - (panelSize / 2f) - toMove, ResultPanel.GetComponent<Transform>().localPosition.z);
        Debug.Log("End view created!");
    }

    /// <summary>
    /// Rebuilds the graded list from the saved test, skipping test questions, and adds one to
    /// totalPoints for each correct answer without resetting it first. FinalTestQuestions is a
    /// reference type (Start assigns it null), so the answer and result written here also change
    /// the SavedList entry.
    /// </summary>
    private void BuildQuestionList()
    {
        StaticFunctions.CorectedSavedList = new List<FinalTestQuestions>();
        List<int> errors = new List<int>();
        
        int maxError = 0;
        for (int num = 0; num < StaticFunctions.SavedList.Count; num++)
        {
            FinalTestQuestions q;
            q = StaticFunctions.SavedList[num];
            if (!q.isTestQuestion)
            {
                // AnsweredList and the result lookup are indexed by position in the full saved
                // list, while the graded list only holds the entries that are not test questions.
                q.chosenAnswere = StaticFunctions.AnsweredList[num];
                q.Correct = StaticFunctions.GetFacitValue(num);

                StaticFunctions.CorectedSavedList.Add(q);
                if (q.Correct)
                {
                    StaticFunctions.totalPoints++;
                }
            }

        }

    }
    /// <summary>
    /// Builds the overview grid: each cell opens its question, and its sprite shows whether it is
    /// marked, answered or both; the END child ends the test. The panel is placed below the header
    /// the same way as the result panel.
    /// </summary>
    private void CreatOverviewView(int header = 0)
    {
        GameObject OverviewPanel = Instantiate(Owerview);
        OverviewPanel.transform.SetParent(canvas.transform, false);
        int StartWindowScreen = Screen.height - header;
        for (int i = 0; i < OverviewPanel.GetComponent<Transform>().childCount; i++)
        {
            OverviewMap.Add(OverviewPanel.GetComponent<Transform>().GetChild(i).name, i);
            Transform tf = OverviewPanel.GetComponent<Transform>().GetChild(i);
            int RealName = -5; // -5 = Error
            if (OverviewPanel.GetComponent<Transform>().GetChild(i).name.Length < 3)
            {
                Int32.TryParse(OverviewPanel.GetComponent<Transform>().GetChild(i).name, out RealName);
                
                tf.GetComponentInChildren<Text>().text = "" + (RealName + 1);
                // RealName is declared inside the loop, so each cell's lambda keeps its own index.
                tf.GetComponent<Button>().onClick.AddListener(() => { DisplaySelectedQuestion(RealName); });
                bool markt = false;
                // Answered takes precedence over the plain flag: marked and answered shows
                // FlagCircle, answered only shows Circle, and marked only shows Flag.
                if (StaticFunctions.MarkedList[RealName])
                {
                    tf.GetComponent<Image>().sprite = Flag;
                    markt = true;
                }
                Debug.Log("End view Q index: " + RealName);

                if (StaticFunctions.AnsweredList[RealName] != -1)
                {
                    if (markt)
                    {
                        tf.GetComponent<Image>().sprite = FlagCircle;
                    }
                    else
                    {
                        tf.GetComponent<Image>().sprite = Circle;
                    }
                }
            }
            else
            {
                if (OverviewPanel.GetComponent<Transform>().GetChild(i).name == "END")
                {
                    tf.GetComponent<Button>().onClick.AddListener(gotoEndFinalTest);
                }
            }
        }

        float panelSize = OverviewPanel.GetComponent<RectTransform>().sizeDelta.y;

        int TotalScreen = Screen.height / 2;
        int StartWindowSize = StartWindowScreen / 2;
        // toMove comes out at about half the header here, so the panel's top edge lands about half
        // a header below where its centre was.
        int toMove = TotalScreen - StartWindowSize;
        OverviewPanel.GetComponent<Transform>().localPosition = new Vector3(OverviewPanel.GetComponent<Transform>().localPosition.x, OverviewPanel.GetComponent<Transform>().localPosition.y + 0 - (panelSize / 2f) - toMove, OverviewPanel.GetComponent<Transform>().localPosition.z);
        Debug.Log("Overwiev created!");
    }

    /// <summary>
    /// Practice handler for the correct button. When the PlayerPrefs "Correct" setting is 1 it
    /// plays sound 0 from StaticFunctions; a point is added only if this question was not missed
    /// first, then the question count advances and NextQuestion loads the next one.
    /// </summary>
    private void Correct()
    {
        int corr = PlayerPrefs.GetInt("Correct");
        if (corr == 1)
        {
            StaticFunctions.PlaySound(StaticFunctions.GetSoundAtID(0), 1);
        }
        int scr = 0;
        try
        {
            scr = PlayerPrefs.GetInt("score");
        }
        catch { }

        if (!FailedThisQuestion)
        {
            PlayerPrefs.SetInt("score", scr + 1);
        }
        PlayerPrefs.SetInt("QuestionNumber", PlayerPrefs.GetInt("QuestionNumber") + 1);
        NextQuestion();
    }

    /// <summary>
    /// With the "Correct" setting at 1, a miss plays sound 1, turns the tapped button red, replaces
    /// its listener with wrongsec so further taps only log, and keeps the player on the question
    /// with FailedThisQuestion set. With any other setting a miss moves straight on without a
    /// point.
    /// </summary>
    private void wrong(string name)
    {
        int corr = PlayerPrefs.GetInt("Correct");
        if (corr == 1)
        {
            StaticFunctions.PlaySound(StaticFunctions.GetSoundAtID(1), 1);
            Transform buttonn;
            Buttons.TryGetValue(name, out buttonn);
            if (buttonn != null)
            {
                buttonn.GetComponent<Image>().color = Color.red;
                buttonn.GetComponent<Button>().onClick.RemoveAllListeners();
                buttonn.GetComponent<Button>().onClick.AddListener(wrongsec);

                int scr = 0;
                try
                {
                    scr = PlayerPrefs.GetInt("score");
                }
                catch { }
                if (scr > 0 && !FailedThisQuestion)
                {
                    PlayerPrefs.SetInt("score", scr);
                }
                FailedThisQuestion = true;
            }
        }
        else
        {
            PlayerPrefs.SetInt("QuestionNumber", PlayerPrefs.GetInt("QuestionNumber") + 1);
            NextQuestion();
        }

    }

    private void wrongsec()
    {
        Debug.Log("This alternative is still wrong");
    }

    /// <summary>
    /// The set is over once QuestionNumber exceeds endofSet; with endofSet 10, the answer that
    /// raises QuestionNumber to 11 ends it. With no endofSet stored, the limit is 0.
    /// </summary>
    private bool chekForEnd()
    {
        if (PlayerPrefs.GetInt("QuestionNumber") <= PlayerPrefs.GetInt("endofSet", 0))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Records the answered index as used, then either finishes the set by clearing the cached
    /// own-question list and answers and loading scene 4, or stores a fresh index in
    /// "QuestionToUse" and reloads; LoadeSettings reads that index on the next load.
    /// </summary>
    private void NextQuestion()
    {
        AddUsedQuestion(LoadedQuestionToUse);
        if (chekForEnd())
        {
            StaticFunctions.UserQuestionListLoaded = false;
            StaticFunctions.AnsweredList = new List<int>();
            SceneManager.LoadScene(4);
        }
        else
        {
            int qToUse = GetNextQuestionID();
            PlayerPrefs.SetInt("QuestionToUse", qToUse);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// SetAsLastSibling runs before the toggle, so when shown the enlarged picture draws above
    /// everything else.
    /// </summary>
    private void toogleImage()
    {
        newHiddenImage.GetComponent<Transform>().SetAsLastSibling();
        if (ShowImage)
        {
            ShowImage = false;
            newHiddenImage.SetActive(false);
        }
        else
        {
            ShowImage = true;
            newHiddenImage.SetActive(true);
        }
    }
}
