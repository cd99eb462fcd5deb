/*
 * Drives the main menu scene of a quiz app: it fades groups of buttons in and out to switch
 * between submenus, loads and toggles the sound, menu animation and background settings stored in
 * PlayerPrefs, and writes the question-set parameters to PlayerPrefs before loading the quiz scene
 * by build index. Start restores the settings and the high scores, builds the button groups and
 * fades in the submenu recorded in StaticFunctions.Current_Menu. Every navigation method fades one
 * group in, updates Current_Menu and fades another out. The Escape key maps Current_Menu back to
 * the matching return transition. Fade coroutines that hit a group already animating are queued
 * and retried from Update. Rating, offer and buy prompts are chosen each time the main menu comes
 * in, from the first-start day and UsageScore values in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu_Reworked : MonoBehaviour
{
    public GameObject HeadSponsor;
    public GameObject ImageLoading;
    public GameObject VarningImag;
    public GameObject AboutImg;
    public GameObject FullOffer;
    public Button Rate_App;
    public Button Buy_Full;
    public Button Buy_Full_MainMenu;

    /// <summary>
    /// Prefab instantiated by SpawnAudio to hold the shared AudioSource; only the first MainMenu to
    /// start creates it, because the source is kept in StaticFunctions afterwards.
    /// </summary>
    public GameObject Sound;
    /// <summary>
    /// Handed to StaticFunctions once; PlayMenuSound plays entry 2 of this set.
    /// </summary>
    public AudioClip[] All_Sounds;

    public Text SoundText;
    public Text AnimatedMenues;
    public Text AnimatedBG;

    /// <summary>
    /// Indexed 0 to 13 by LoadeHighScores, so it must have at least 14 entries in matching order.
    /// </summary>
    public Text[] Menu_HighScores;

    public Button Uppdrag;
    public Button Statistik;
    public Button Teorifragor;
    public Button Vagmarken;
    public Button EgnaFrogor;
    public Button Settings;

    public Button Fordonet;
    public Button Manniskan;
    public Button MiljoEcodrive;
    public Button ReglerSignaler;
    public Button ForadiskaSituationer;
    public Button Tillbaka_trafikregler;
    public Button Teoriprov;

    public Button Tillagstavlor;
    public Button Vagmarkeringar;
    public Button Vajningsplikt;
    public Button Forbudsmarken;
    public Button Lokaliseringsmarken;
    public Button Pobudsmarken;
    public Button Anvisningsmarken;
    public Button Varningsmarken;
    public Button Bladdra_Marken;
    public Button Tillbaka_Vagmarken;

    public Button Statistik_Teoriprov;
    public Button Tillbaka_Statistik;

    public Button Settings_Sound;
    public Button Settings_AnimMenu;
    public Button Settings_AnimBG;
    public Button Settings_Resett;
    public Button Tillbaka_Settings;

    public Button Tillbaka_EgnaFrogor;
    public Button AllaEgnaFrogor;
    public Button Skapafroga;
    public Button StartaTestEgnafrogor;

    public Button Fordonet_Egna;
    public Button Manniskan_Egna;
    public Button MiljoEcodrive_Egna;
    public Button ReglerSignaler_Egna;
    public Button ForadiskaSituationer_Egna;
    public Button Tillbaka_trafikregler_Egna;
    public Button Teoriprov_Egna;

    /// <summary>
    /// Read when the component is constructed, so it holds the submenu that was active when this
    /// scene was last left; Start fades that group in so returning to the scene reopens the same
    /// submenu.
    /// </summary>
    private String Submenu = StaticFunctions.Current_Menu;
    /// <summary>
    /// Fade requests that arrived while their group was still animating; Update retries them each
    /// frame through ChekDelayedCommands.
    /// </summary>
    public List<DellayedCommand> Delayed_Commands = new List<DellayedCommand>();
    /// <summary>
    /// True only while Start runs, so the first fade-in plays no click sound; Fade checks the sound
    /// before its first yield, which still falls inside Start.
    /// </summary>
    private bool RunningStart = true;
    /// <summary>
    /// Maps each submenu name to the buttons Fade animates; the keys must match MenuItemInUse and
    /// the strings stored in StaticFunctions.Current_Menu, since Fade indexes both dictionaries
    /// directly.
    /// </summary>
    private Dictionary<String,List<Button>> ButtonGroups;
    /// <summary>
    /// Per-group animation lock: Fade sets the entry while a group is fading and clears it at the
    /// end, so two fades never run on one group at the same time.
    /// </summary>
    private Dictionary<String, bool> MenuItemInUse = new Dictionary<String, bool>{ { "MainMenu", false }, { "TrafikreglarMenu", false }, { "VagmarkenMenu", false}, { "StatistikMenu", false }, { "SettingsMenu", false }, { "EgnaFrogorMenu", false }, { "EgnaFrogorTest" , false}};
    // Use this for initialization
    void Start()
    {
        // Clears any question session and mission left from an earlier scene, so entering the menu
        // always starts from a clean state.
        ResetMenu();
        // Audio must exist and the sound preference must be loaded before anything calls
        // PlayMenuSound.
        SpawnAudio();
        LoadeSoundStatus();
        LoadeHighScores();
        FirstStart();
        
      
        // Displayed is static, so the sponsor banner stays for 4 seconds only on the first menu
        // load of the process; later loads hide it immediately.
        if (!StaticFunctions.Displayed)
        {
          Invoke("hideHeadSponsor", 4);
          StaticFunctions.Displayed = true;
        }
        else
        {
          hideHeadSponsor();
        }

        // Built here rather than in the field initializer because it refers to the
        // inspector-assigned buttons; it must exist before the Fade call below.
        ButtonGroups = new Dictionary<String, List<Button>>{ { "MainMenu", new List<Button>{ Uppdrag, Statistik, Teorifragor, Vagmarken, EgnaFrogor, Settings} }, { "StatistikMenu", new List<Button>{ Statistik_Teoriprov,Tillbaka_Statistik }  }, { "TrafikreglarMenu", new List<Button>{ Fordonet, Manniskan, MiljoEcodrive, ReglerSignaler,ForadiskaSituationer, Tillbaka_trafikregler, Teoriprov  } }, { "EgnaFrogorTest", new List<Button>{ Fordonet_Egna, Manniskan_Egna, MiljoEcodrive_Egna, ReglerSignaler_Egna,ForadiskaSituationer_Egna, Tillbaka_trafikregler_Egna, Teoriprov_Egna  } }, { "VagmarkenMenu", new List<Button>{ Tillagstavlor, Vagmarkeringar, Vajningsplikt, Forbudsmarken, Lokaliseringsmarken, Pobudsmarken, Anvisningsmarken, Varningsmarken, Bladdra_Marken, Tillbaka_Vagmarken  } }, { "SettingsMenu", new List<Button>{ Settings_Sound, Settings_AnimMenu,Settings_AnimBG,Tillbaka_Settings, Settings_Resett  } }, { "EgnaFrogorMenu", new List<Button>{ StartaTestEgnafrogor,Skapafroga,AllaEgnaFrogor,Tillbaka_EgnaFrogor  } }  };
        // Fade runs synchronously up to its first yield, so its step sizes come from
        // StaticFunctions.AnimateMenus as it stands at this moment.
        StartCoroutine(Fade(Submenu, false));
        UpdateSoundButtonText();
        LoadeAnimatedMenusStatus();
        LoadeBGStatus();
        RunningStart = false;
    }

    // Update is called once per frame
    void Update()
    {
		// Escape acts as a back button: it steps out of the current submenu and also closes the
		// few-questions warning if it is open.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			BackButtonAction ();
            Hide2FeawQuestionsVarning();
		}
        // Retries queued fades every frame until their groups become free.
        ChekDelayedCommands();
    }

    /// <summary>
    /// Fills the 14 high-score labels as "score/total", with the total taken from the set size of
    /// the translated index; for example a stored 17 in a 20-question set shows "17/20".
    /// </summary>
    private void LoadeHighScores()
    {
        for(int i = 0; i < 14; i++)
        {
            try
            {
                int Score = 0;
                // Index 5 reads the dedicated "FinalTestScore" key instead of the key from
                // HighScoreLoadeList.
                if (i != 5)
                {
                    // PlayerPrefs.GetInt returns 0 for a missing key, so a set never played shows
                    // "0/total".
                    Score = PlayerPrefs.GetInt(StaticFunctions.HighScoreLoadeList(i));
                }
                else
                {
                    Score = PlayerPrefs.GetInt("FinalTestScore");
                }
                Menu_HighScores[i].GetComponent<Text>().text = "" + Score + "/" + StaticFunctions.GetNumberOfQuestionInSet(StaticFunctions.GetTranslation(i));
            }
            catch
            {
                // Shows "-1/total" when reading the score throws.
                Menu_HighScores[i].GetComponent<Text>().text = "-1/" + StaticFunctions.GetNumberOfQuestionInSet(StaticFunctions.GetTranslation(i));
            }
        }
    }

    /// <summary>
    /// Inverts the navigation methods: from each submenu it calls the matching return transition,
    /// and from the main menu it quits. An unknown Current_Menu value does nothing.
    /// </summary>
    private void BackButtonAction()
    {
        if (StaticFunctions.Current_Menu == "MainMenu")
        {
            Application.Quit();
        }
        else if (StaticFunctions.Current_Menu == "StatistikMenu")
        {
            MenuFromStatistik();
        }
        else if (StaticFunctions.Current_Menu == "TrafikreglarMenu")
        {
            MenuFromTeorifrogor();
        }
        else if (StaticFunctions.Current_Menu == "VagmarkenMenu")
        {
            MenuFromVagmarken();
        }
        else if (StaticFunctions.Current_Menu == "SettingsMenu")
        {
            MenuFromSettings();
        }
        else if (StaticFunctions.Current_Menu == "EgnaFrogorMenu")
        {
            MenuFromEgnaFrogor();
        }
        else if (StaticFunctions.Current_Menu == "EgnaFrogorTest")
        {
            // The own-questions test page returns to the own-questions menu, not to the main menu.
            EgnaFrogor_FromEgnaFrogorTest();
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    private void ResetMenu()
    {
        StaticFunctions.ResetQuestionEnginePrefs();
        StaticFunctions.MissionInProgress = 0;
        Debug.Log("Resseting mission");
    }

    /// <summary>
    /// Wrapped in try so a missing HeadSponsor reference in the scene does not stop the menu.
    /// </summary>
    private void hideHeadSponsor()
    {
        try
        {
            HeadSponsor.SetActive(false);
        }
        catch
        {
            //Do Nothing
        }
    }

    /// <summary>
    /// Stores the AudioSource and the clip set in StaticFunctions only when they are still null, so
    /// later loads of this scene reuse the first instances.
    /// </summary>
    public void SpawnAudio()
    {
        if (StaticFunctions.GetAudio() == null)
        {
            GameObject SoundPlayer = Instantiate(Sound);
            StaticFunctions.SetAudio(SoundPlayer.GetComponent<AudioSource>());
        }
        if (StaticFunctions.GetSounds() == null)
        {
            StaticFunctions.SetSounds(All_Sounds);
        }
    }

    private void PlayMenuSound()
    {
        // Every menu sound passes through this check, so muting here silences all clicks in this
        // class.
        if (!StaticFunctions.MuteSound)
        {
            StaticFunctions.PlaySound(StaticFunctions.GetSoundAtID(2), 0.5f);
        }
    }

    /// <summary>
    /// "Sound" equal to 1 means on; any other value, including the 0 that GetInt returns for a
    /// missing key, mutes sound.
    /// </summary>
    private void LoadeSoundStatus()
    {
        try
        {
            if (PlayerPrefs.GetInt("Sound") == 1)
            {
                StaticFunctions.MuteSound = false;
            }
            else
            {
                StaticFunctions.MuteSound = true;
            }
        }
        catch
        {
            PlayerPrefs.SetInt("Sound", 1);
            StaticFunctions.MuteSound = false;
        }
    }

    /// <summary>
    /// Flips the mute flag and persists it. The click plays only when sound is turned on, since it
    /// would be silenced when turning it off.
    /// </summary>
    public void ToogleSound()
    {
        if (StaticFunctions.MuteSound)
        {
            StaticFunctions.MuteSound = false;
            PlayerPrefs.SetInt("Sound", 1);
            PlayMenuSound();
        }
        else
        {
            StaticFunctions.MuteSound = true;
            PlayerPrefs.SetInt("Sound", 0);
        }
        UpdateSoundButtonText();
    }

    private void UpdateSoundButtonText()
    {
        if (StaticFunctions.MuteSound)
        {
            SoundText.text = "AV";
            SoundText.color = new Color(1, 0, 0);
        }
        else
        {
            SoundText.text = "PÅ";
            SoundText.color = new Color(0, 1, 0);
        }
    }


    /// <summary>
    /// Cycles the speed setting downward 3, 2, 1, 0 and wraps back to 3; for example from 1 it goes
    /// to 0, which UpdateAnimateMenues labels "Nej".
    /// </summary>
    public void ToogleAnimatedMenues()
    {
        if(StaticFunctions.AnimateMenus == 0)
        {
            StaticFunctions.AnimateMenus = 3;
            PlayerPrefs.SetInt("MenuAnimation", StaticFunctions.AnimateMenus);
        }
        else
        {
            StaticFunctions.AnimateMenus -= 1;
            PlayerPrefs.SetInt("MenuAnimation", StaticFunctions.AnimateMenus);
        }
        UpdateAnimateMenues();
        PlayMenuSound();
    }

    /// <summary>
    /// Labels the setting for the settings page; Fade turns the same value into step sizes, so 0
    /// still animates, with the largest step.
    /// </summary>
    private void UpdateAnimateMenues()
    {
        if(StaticFunctions.AnimateMenus == 1)
        {
            AnimatedMenues.text = "Snabbt";
        }
        else if(StaticFunctions.AnimateMenus == 2){
            AnimatedMenues.text = "Normalt"; 
        }
        else if(StaticFunctions.AnimateMenus == 3){
            AnimatedMenues.text = "Sakta";
        }
        else
        {
            AnimatedMenues.text = "Nej";
        }
    }

    private void LoadeAnimatedMenusStatus()
    {
        try
        {
            // Takes the stored value; a missing key reads as 0.
            if (PlayerPrefs.GetInt("MenuAnimation") != 0)
            {
                StaticFunctions.AnimateMenus = PlayerPrefs.GetInt("MenuAnimation");
            }
            else
            {
                StaticFunctions.AnimateMenus = PlayerPrefs.GetInt("MenuAnimation");
            }
        }
        catch
        {
            PlayerPrefs.SetInt("MenuAnimation", 1);
            StaticFunctions.AnimateMenus = 1;
        }
        UpdateAnimateMenues();
  
    }


    /// <summary>
    /// Background animation defaults to on: a missing "ABG" key is written as 1 before the flag is
    /// set.
    /// </summary>
    private void LoadeBGStatus()
    {
        try
        {
            if (PlayerPrefs.HasKey("ABG"))
            {
                if (PlayerPrefs.GetInt("ABG") == 1)
                {
                    StaticFunctions.AnimateBG = true;
                }
                else
                {
                    StaticFunctions.AnimateBG = false;
                }
            }
            else
            {
                PlayerPrefs.SetInt("ABG", 1);
                StaticFunctions.AnimateBG = true;
            }
        }
        catch
        {
            PlayerPrefs.SetInt("ABG", 1);
            StaticFunctions.AnimateBG = true;
        }

        UpdateAnimatedBGText();
    }

    /// <summary>
    /// Flips the background animation flag, persists it as 1 or 0 and refreshes the label.
    /// </summary>
    public void ToogleAnimatedBG()
    {
        if (!StaticFunctions.AnimateBG)
        {
            StaticFunctions.AnimateBG = true;
            PlayerPrefs.SetInt("ABG", 1);
        }
        else
        {
            StaticFunctions.AnimateBG = false;
            PlayerPrefs.SetInt("ABG", 0);
        }
        UpdateAnimatedBGText();
        PlayMenuSound();
    }

    private void UpdateAnimatedBGText()
    {
        if (!StaticFunctions.AnimateBG)
        {
            AnimatedBG.text = "AV";
            AnimatedBG.color = new Color(1, 0, 0);
        }
        else
        {
            AnimatedBG.text = "PÅ";
            AnimatedBG.color = new Color(0, 1, 0);
        }
    }

    /// <summary>
    /// Each scene change shows the loading image before LoadScene and selects the scene by build
    /// index, so reordering the build scenes breaks these calls.
    /// </summary>
    public void GoToAllSighns()
    {
        ImageLoading.SetActive(true);
        SceneManager.LoadScene(2);
    }

    public void GoToSponsors()
    {
        ImageLoading.SetActive(true);
        SceneManager.LoadScene(3);
    }

    public void GoToAllOwnQuestions()
    {
        ImageLoading.SetActive(true);
        SceneManager.LoadScene(7);
    }

    public void GoToCreatQuestion()
    {
        ImageLoading.SetActive(true);
        SceneManager.LoadScene(8);
    }

    public void StartTestOwnQuestions()
    {
        ImageLoading.SetActive(true);
        SceneManager.LoadScene(8);
    }

    /// <summary>
    /// Shown by the own-question starters when a category has fewer than 5 questions, in place of
    /// loading the quiz scene.
    /// </summary>
    public void Display2FeawQuestionsVarning()
    {



        VarningImag.SetActive(true);
    }

    public void Hide2FeawQuestionsVarning()
    {
        VarningImag.SetActive(false);
    }

    public void HideAbout()
    {
        AboutImg.SetActive(false);
    }

    public void GoToMissions()
    {
        ImageLoading.SetActive(true);
        SceneManager.LoadScene(6);
    }

    public void startGame()
    {
        ImageLoading.SetActive(true);
        SceneManager.LoadScene(1);
    }

    public void Statistics_FinalTest()
    {
        ImageLoading.SetActive(true);
        SceneManager.LoadScene(5);
    }

    /// <summary>
    /// True only on days 12 to 18 of month 9, and only when the stored "DisplayedOffer" day differs
    /// from today. On the first call the key is missing: today is stored, but the local value stays
    /// -1, so that call can still return true.
    /// </summary>
    public Boolean ChekForOffers()
    {
        int Day = DateTime.Now.Day;
        int Month = DateTime.Now.Month;
        Debug.Log("Month: " + Month + "Day: " + Day);
        int DisplayedOffer = -1;

        if (PlayerPrefs.HasKey("DisplayedOffer"))
        {
            DisplayedOffer = PlayerPrefs.GetInt("DisplayedOffer");
        }
        else
        {
            PlayerPrefs.SetInt("DisplayedOffer", Day);
        }

        if (Month == 9 && Day > 11 && Day < 19 && DisplayedOffer != Day)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// On the first run, stores today's day of the month and a UsageScore of 0, and leaves the
    /// About panel visible; on every later run, hides the About panel.
    /// </summary>
    public void FirstStart()
    {
        if (!PlayerPrefs.HasKey("FirststartDay"))
        {
            int Day = DateTime.Now.Day;
            try
            {
                PlayerPrefs.SetInt("FirststartDay", Day);
                PlayerPrefs.SetInt("UsageScore", 0);
            }
            catch
            {
                Debug.Log("WARNING!: Failed to set First day!!");
            }
        }
        else
        {
            HideAbout();
        }
    }

    /// <summary>
    /// Wipes all PlayerPrefs but keeps FirststartDay and UsageScore, so the rating and buy timing
    /// survives a reset. It restores the defaults sound on, speed 1 and background on, clears the
    /// loaded own-question counts, and reloads scene 0 to rebuild everything.
    /// </summary>
    public void ResetApplication()
    {
        int TempFirstStartDay = PlayerPrefs.GetInt("FirststartDay");
        int TempUsageScore = PlayerPrefs.GetInt("UsageScore");
        PlayerPrefs.DeleteAll();
        StaticFunctions.LoadedNumberEachOfUserQuestions = false;
        PlayerPrefs.SetInt("FirststartDay", TempFirstStartDay);
        PlayerPrefs.SetInt("UsageScore", TempUsageScore);
        PlayerPrefs.SetInt("Sound", 1);
        PlayerPrefs.SetInt("MenuAnimation", 1);
        PlayerPrefs.SetInt("ABG", 1);

        SceneManager.LoadScene(0);
    }

    public void CloseOffert()
    {
        FullOffer.SetActive(false);
    }

    public void OpenFullVersionPage()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.veldavio.Ova_korkortsteori_full");
    }

    /// <summary>
    /// Opens the store page that matches the installed edition, then pushes the rating prompt back.
    /// </summary>
    public void Open_Ratings_Page()
    {
        if (!StaticFunctions.FullVersion)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.veldavio.Ova_korkortsteori");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.veldavio.Ova_korkortsteori_full");
        }
        try
        {
            // Restarting the first day at today and setting UsageScore to -100 makes RatingsChek
            // and BuyChek return false until the score climbs back past their thresholds.
            int Day = DateTime.Now.Day;
        PlayerPrefs.SetInt("FirststartDay", Day);
        PlayerPrefs.SetInt("UsageScore", -100);
        }
        catch
        {
        }

        // Once this key exists, the full-edition branch of RatingsChek never prompts again.
        PlayerPrefs.SetInt("AskedForRating", 1);
    }

    /// <summary>
    /// Offers the full edition to free users once UsageScore is above 20 and the stored first day
    /// is neither today nor tomorrow. Days are only the day of the month: first day 10 with today
    /// 12 and score 25 returns true, while today 9 returns false.
    /// </summary>
    public Boolean BuyChek()
    {
        if (!StaticFunctions.FullVersion && PlayerPrefs.HasKey("FirststartDay"))
        {
            int Day = DateTime.Now.Day;
            try
            {
                int TempFirstDay = PlayerPrefs.GetInt("FirststartDay");
                int TempUsageScore = PlayerPrefs.GetInt("UsageScore");

                if (TempFirstDay != Day )
                {
                    if (TempUsageScore > 20)
                    {
                        if (TempFirstDay != Day +1)
			{
                        	return true;
			}
                    }
                }

            }
            catch
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Decides whether the main menu shows the rating button. Free edition: on a day other than the
    /// first, with UsageScore at least 20, there is a 50% chance each time. Full edition: only if
    /// rating was never opened, on a day other than the first, with UsageScore at least 35.
    /// </summary>
    public Boolean RatingsChek()
    {
        if (!StaticFunctions.FullVersion)
        {
            if (PlayerPrefs.HasKey("FirststartDay"))
            {
                int Day = System.DateTime.Now.Day;
                try
                {
                    int TempFirstDay = PlayerPrefs.GetInt("FirststartDay");
                    Debug.Log("Day: " + Day);
                    int TempUsageScore = PlayerPrefs.GetInt("UsageScore");

                    if (TempFirstDay != Day )
                    {
                        if (TempUsageScore >= 20)
                        {
                            System.Random r = new System.Random();
                            // Next(0, 10) yields 0 to 9, so values 5 to 9 give true in 5 of 10
                            // cases.
                            int rInt = r.Next(0, 10);
                            if (rInt >= 5)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }

                }
                catch
                {
                    return false;
                }
            }
        }
        else
        {
            if (PlayerPrefs.HasKey("FirststartDay"))
            {
                if (!PlayerPrefs.HasKey("AskedForRating"))
                {
                    int Day = System.DateTime.Now.Day;


                    try
                    {
                        int TempFirstDay = PlayerPrefs.GetInt("FirststartDay");
                        Debug.Log("Day: " + Day);
                        int TempUsageScore = PlayerPrefs.GetInt("UsageScore");

                        if (TempFirstDay != Day)
                        {
                            if (TempUsageScore >= 35)
                            {
                                // Dropping the score to 20 means at least 15 more points are
                                // needed before the next full-edition prompt.
                                PlayerPrefs.SetInt("UsageScore", 20);
                                return true;
                            }

                        }

                    }
                    catch
                    {
                        return false;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Each transition fades the target group in, records it in Current_Menu for the back button
    /// and the next scene load, then fades the source group out; both fades run side by side as
    /// separate coroutines.
    /// </summary>
    public void TeorifrogorFromMenu()
    {
        StartCoroutine(Fade("TrafikreglarMenu", false));
        StaticFunctions.Current_Menu = "TrafikreglarMenu";
        StartCoroutine(Fade("MainMenu", true));
    }

    public void MenuFromTeorifrogor()
    {
        StartCoroutine(Fade("TrafikreglarMenu", true));
        StaticFunctions.Current_Menu = "MainMenu";
        StartCoroutine(Fade("MainMenu", false));
    }

    public void VagmarkenFromMenu()
    {
        StartCoroutine(Fade("VagmarkenMenu", false));
        StaticFunctions.Current_Menu = "VagmarkenMenu";
        StartCoroutine(Fade("MainMenu", true));
    }

    public void MenuFromVagmarken()
    {
        StartCoroutine(Fade("VagmarkenMenu", true));
        StaticFunctions.Current_Menu = "MainMenu";
        StartCoroutine(Fade("MainMenu", false));
    }

    public void StatistikFromMenu()
    {
        StartCoroutine(Fade("StatistikMenu", false));
        StaticFunctions.Current_Menu = "StatistikMenu";
        StartCoroutine(Fade("MainMenu", true));
    }

    public void MenuFromStatistik()
    {
        StartCoroutine(Fade("StatistikMenu", true));
        StaticFunctions.Current_Menu = "MainMenu";
        StartCoroutine(Fade("MainMenu", false));
    }

    /// <summary>
    /// Acts only from the main menu, so a settings press from any other submenu is ignored.
    /// </summary>
    public void SettingsFromMenu()
    {
        if (StaticFunctions.Current_Menu == "MainMenu")
        {
            StartCoroutine(Fade("SettingsMenu", false));
            StaticFunctions.Current_Menu = "SettingsMenu";
            StartCoroutine(Fade("MainMenu", true));
        }
    }

    public void MenuFromSettings()
    {
        StartCoroutine(Fade("SettingsMenu", true));
        StaticFunctions.Current_Menu = "MainMenu";
        StartCoroutine(Fade("MainMenu", false));
    }

    public void EgnaFrogorFromMenu()
    {
        StartCoroutine(Fade("EgnaFrogorMenu", false));
        StaticFunctions.Current_Menu = "EgnaFrogorMenu";
        StartCoroutine(Fade("MainMenu", true));

        // Own-question counts are computed lazily and cached in StaticFunctions until
        // ResetApplication clears the flag; every own-questions transition checks it so the counts
        // are ready before a test starts.
        if (!StaticFunctions.LoadedNumberEachOfUserQuestions)
        {
            LoadeNumbersOfCategories();
            Debug.Log("Reloaded QuestionIndex!");
        }
    }

    public void MenuFromEgnaFrogor()
    {
        StartCoroutine(Fade("EgnaFrogorMenu", true));
        StaticFunctions.Current_Menu = "MainMenu";
        StartCoroutine(Fade("MainMenu", false));

        if (!StaticFunctions.LoadedNumberEachOfUserQuestions)
        {
            LoadeNumbersOfCategories();
            Debug.Log("Reloaded QuestionIndex!");
        }
    }

    public void EgnaFrogorTestFrom_EgnaFrogor()
    {
        StartCoroutine(Fade("EgnaFrogorTest", false));
        StaticFunctions.Current_Menu = "EgnaFrogorTest";
        StartCoroutine(Fade("EgnaFrogorMenu", true));

        if (!StaticFunctions.LoadedNumberEachOfUserQuestions)
        {
            LoadeNumbersOfCategories();
            Debug.Log("Reloaded QuestionIndex!");
        }
    }
    public void EgnaFrogor_FromEgnaFrogorTest()
    {
        StartCoroutine(Fade("EgnaFrogorTest", true));
        StaticFunctions.Current_Menu = "EgnaFrogorMenu";
        StartCoroutine(Fade("EgnaFrogorMenu", false));

        if (!StaticFunctions.LoadedNumberEachOfUserQuestions)
        {
            LoadeNumbersOfCategories();
            Debug.Log("Reloaded QuestionIndex!");
        }
    }

    /// <summary>
    /// Each built-in set starter writes the same session keys (set type, question 1, QuestionToUse
    /// -1, set size as endofSet, Correct 1) and then loads scene 1, which reads them back. The
    /// methods differ only in the type number.
    /// </summary>
    public void StartHumanQuestions()
    {
        PlayerPrefs.SetInt("Type", 1);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.GetNumberOfQuestionInSet(1));
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        startGame();
    }

    public void StartCarQuestions()
    {

        PlayerPrefs.SetInt("Type", 2);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.GetNumberOfQuestionInSet(2));
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        startGame();
    }

    public void ReglerochSignaler()
    {
        PlayerPrefs.SetInt("Type", 3);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.GetNumberOfQuestionInSet(3));
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        startGame();
    }

    public void Svoraforholanden()
    {
        PlayerPrefs.SetInt("Type", 4);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.GetNumberOfQuestionInSet(4));
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        startGame();
    }

    public void StartEcoDriveQuestions()
    {
        PlayerPrefs.SetInt("Type", 5);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.GetNumberOfQuestionInSet(5));
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        startGame();
    }

    public void StartLokaliseringsmarken()
    {
        PlayerPrefs.SetInt("Type", 6);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.GetNumberOfQuestionInSet(6));
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        startGame();
    }

    public void StartAnvisningsmarken()
    {
        PlayerPrefs.SetInt("Type", 7);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.GetNumberOfQuestionInSet(7));
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        startGame();
    }

    public void StartForbudsmarken()
    {
        PlayerPrefs.SetInt("Type", 8);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.GetNumberOfQuestionInSet(8));
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        startGame();
    }

    public void StartPabudsmarken()
    {
        PlayerPrefs.SetInt("Type", 9);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.GetNumberOfQuestionInSet(9));
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        startGame();
    }

    public void StartTillagstavlor()
    {
        PlayerPrefs.SetInt("Type", 10);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.GetNumberOfQuestionInSet(10));
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        startGame();
    }

    public void StartVarningsmarken()
    {
        PlayerPrefs.SetInt("Type", 11);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.GetNumberOfQuestionInSet(11));
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        startGame();
    }

    public void StartVajningspliktsmarken()
    {
        PlayerPrefs.SetInt("Type", 12);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.GetNumberOfQuestionInSet(12));
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        startGame();
    }

    public void StartVagmarkeringar()
    {
        PlayerPrefs.SetInt("Type", 13);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.GetNumberOfQuestionInSet(13));
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        startGame();
    }
    /// <summary>
    /// Unlike the practice sets, the final test starts Correct at 0, starts the shared timer and
    /// sets FinalTestStarted before the scene loads.
    /// </summary>
    public void StartFinalTest()
    {
        PlayerPrefs.SetInt("Type", 14);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.GetNumberOfQuestionInSet(14));
        PlayerPrefs.SetInt("Correct", 0);
        PlayMenuSound();
        StaticFunctions.StartTimer();
        StaticFunctions.FinalTestStarted = true;
        startGame();
    }

    /// <summary>
    /// Own-question starters use types 20 to 24 and take the set size from the counts cached by
    /// LoadeNumbersOfCategories. The keys are written even when fewer than 5 questions exist, in
    /// which case the warning opens instead of the quiz scene.
    /// </summary>
    public void StartHumanQuestions_UserQuestion()
    {
        PlayerPrefs.SetInt("Type", 21);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.UD_ManniskanNumberOfQ);
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        if (StaticFunctions.UD_ManniskanNumberOfQ < 5)
        {
            Display2FeawQuestionsVarning();
        }
        else
        {
            startGame();
        }
    }

  



    public void StartCarQuestions_UserQuestion()
    {
        PlayerPrefs.SetInt("Type", 20);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.UD_FordonetNumberOfQ);
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        Debug.Log(StaticFunctions.UD_FordonetNumberOfQ);
        if (StaticFunctions.UD_FordonetNumberOfQ < 5)
        {
            Display2FeawQuestionsVarning();
        }
        else
        {
            startGame();
        }
    }

    public void ReglerochSignaler_UserQuestion()
    {
        PlayerPrefs.SetInt("Type", 23);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.UD_ReglerNumberOfQ);
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        if (StaticFunctions.UD_ReglerNumberOfQ < 5)
        {
            Display2FeawQuestionsVarning();
        }
        else
        {
            startGame();
        }
    }

    public void Svoraforholanden_UserQuestion()
    {
        PlayerPrefs.SetInt("Type", 24);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.UD_ForadiskasituationerNumberOfQ);
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        if (StaticFunctions.UD_ForadiskasituationerNumberOfQ < 5)
        {
            Display2FeawQuestionsVarning();
        }
        else
        {
            startGame();
        }
    }

    public void StartEcoDriveQuestions_UserQuestion()
    {
        PlayerPrefs.SetInt("Type", 22);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", StaticFunctions.UD_MiljoNumberOfQ);
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        if (StaticFunctions.UD_MiljoNumberOfQ < 5)
        {
            Display2FeawQuestionsVarning();
        }
        else
        {
            startGame();
        }
    }

    /// <summary>
    /// Mixes all own categories into type 26, capping the set at 35 questions; for example counts
    /// 12+10+8+6+4 = 40 give 35, while a total of 4 opens the warning.
    /// </summary>
    public void StartMixedQuestions_UserQuestion()
    {
        int NumberOfQuestions = StaticFunctions.UD_ManniskanNumberOfQ + StaticFunctions.UD_ForadiskasituationerNumberOfQ + StaticFunctions.UD_FordonetNumberOfQ + StaticFunctions.UD_MiljoNumberOfQ + StaticFunctions.UD_ReglerNumberOfQ;

        if(NumberOfQuestions > 35)
        {
            NumberOfQuestions = 35;
        }

        PlayerPrefs.SetInt("Type", 26);
        PlayerPrefs.SetInt("QuestionNumber", 1);
        PlayerPrefs.SetInt("QuestionToUse", -1);
        PlayerPrefs.SetInt("endofSet", NumberOfQuestions);
        PlayerPrefs.SetInt("Correct", 1);
        PlayMenuSound();
        if (NumberOfQuestions < 5)
        {
            Display2FeawQuestionsVarning();
        }
        else
        {
            startGame();
        }
    }

    /// <summary>
    /// Parses "OwnQuestionIndex", a '£'-separated list of "ID$Type" pairs; for example "3$0£7$4"
    /// yields (3,0) and (7,4). An empty or missing key gives an empty list.
    /// </summary>
    public List<PlayerDefinedQuestionID> GetQuestionArray()
    {
        string SaveString = PlayerPrefs.GetString("OwnQuestionIndex", "");
        List<PlayerDefinedQuestionID> PlayerDefQuestionID = new List<PlayerDefinedQuestionID>();


        if (SaveString.Length > 0)
        {

            string[] Entries = SaveString.Split('£');
            for (int i = 0; i < Entries.Length; i++)
            {
                string[] IdAndType = Entries[i].Split('$');
                int ID = -1;
                int Type = -1;

                // TryParse writes 0 when parsing fails, so the check below filters out only fields
                // that parse to a negative number.
                Int32.TryParse(IdAndType[0], out ID);
                Int32.TryParse(IdAndType[1], out Type);

                if (ID > -1 && Type > -1)
                {
                    PlayerDefQuestionID.Add(new PlayerDefinedQuestionID(ID, Type));
                }
            }
        }
        return PlayerDefQuestionID;
    }

    /// <summary>
    /// Counts the stored own questions per type 0 to 4 and caches them as the five category counts;
    /// other type values are not counted. With the example list above, Fordonet and Foradiska
    /// situationer each get 1.
    /// </summary>
    private void LoadeNumbersOfCategories()
    {
        List<PlayerDefinedQuestionID> Tempqueslist = GetQuestionArray();

        int[] Categories = new int[5];

        foreach (PlayerDefinedQuestionID pq in Tempqueslist)
        {
            if (pq.Type == 0)
            {
                Categories[0]++;
            }
            else if (pq.Type == 1)
            {
                Categories[1]++;
            }
            else if (pq.Type == 2)
            {
                Categories[2]++;
            }
            else if (pq.Type == 3)
            {
                Categories[3]++;
            }
            else if (pq.Type == 4)
            {
                Categories[4]++;
            }
        }

        // The flag is set along with the counts, so the own-questions transitions skip this parse
        // until ResetApplication clears it.
        StaticFunctions.LoadedNumberEachOfUserQuestions = true;
        StaticFunctions.UD_FordonetNumberOfQ = Categories[0];
        StaticFunctions.UD_ManniskanNumberOfQ = Categories[1];
        StaticFunctions.UD_MiljoNumberOfQ = Categories[2];
        StaticFunctions.UD_ReglerNumberOfQ = Categories[3];
        StaticFunctions.UD_ForadiskasituationerNumberOfQ = Categories[4];
    }

    /// <summary>
    /// Animates one button group: Away true fades it out and deactivates it, false activates it and
    /// fades it in. If the group is already animating, the request is queued in Delayed_Commands
    /// and the coroutine ends at once.
    /// </summary>
    public IEnumerator Fade(String ButtonGroup, bool Away)
    {
        bool InUse = MenuItemInUse[ButtonGroup];
        if (!InUse)
        {
            MenuItemInUse[ButtonGroup] = true;
            List<Button> Buttons = ButtonGroups[ButtonGroup];

            // The main menu can gain one extra element: a rating button, a full-version offer
            // panel, or a buy button, in that order of priority. The checks run each time the
            // menu comes in, and going away fades out those that came in.
            if (ButtonGroup == "MainMenu" && !Away)
            {
                // Rate_App and Buy_Full_MainMenu are removed first so repeated fade-ins never add
                // them twice; the list is shared through ButtonGroups, so whatever is added stays
                // there for the next fade-out.
                Buttons.Remove(Rate_App);
                Buttons.Remove(Buy_Full_MainMenu);
                if (RatingsChek())
                {
                    Buttons.Add(Rate_App);
                }
                else if (!StaticFunctions.FullVersion)
                {
            
                    if (ChekForOffers())
                    {
                        int Day = System.DateTime.Now.Day;
                        if (PlayerPrefs.HasKey("FirststartDay") )
                        {
                            int TempFirstDay = PlayerPrefs.GetInt("FirststartDay");
                            if (TempFirstDay != Day)
                            {
                                // The offer panel is shown directly instead of being added to the
                                // faded buttons, and not on the first-start day.
                                FullOffer.SetActive(true);
                            }
                        }
                    }
                    else if (BuyChek())
                    {
                        Buttons.Add(Buy_Full_MainMenu);
                    }
                }
            }

            if(ButtonGroup == "StatistikMenu")
            {
                if(!StaticFunctions.FullVersion)
                {
                    // For the free edition these menus fade a new local list holding only the buy
                    // and back buttons; the list in ButtonGroups is left unchanged.
                    Buttons = new List<Button>();
                    Buttons.Add(Buy_Full);
                    Buttons.Add(Tillbaka_Statistik);
                }
            }

            if (ButtonGroup == "EgnaFrogorMenu")
            {
                if (!StaticFunctions.FullVersion)
                {
                    Buttons = new List<Button>();
                    Buttons.Add(Buy_Full);
                    Buttons.Add(Tillbaka_Statistik);
                }
            }

            float Alpha = 1f;
            for (int i = 0; i < Buttons.Count;i++)
            {
                // Buttons stop taking clicks as soon as a fade-out begins, but are deactivated
                // only after it ends; on a fade-in they are activated first so the fade is
                // visible.
                Buttons[i].interactable = !Away;
                if(!Away)
                {
                     Buttons[i].gameObject.SetActive(!Away);
                }
            }
            if (!RunningStart)
            {
                PlayMenuSound();
            }

            // Away steps alpha down by MinMod per frame and coming in steps it up by 1 - MaxMod,
            // so each setting gives equal steps: 0.2 by default, 0.45 at 0, 0.1 at 2 and 0.05 at
            // 3. At 0.2, a full fade takes about five frames.
            float MinMod = 0.2f;
            float MaxMod = 0.8f;

            if (StaticFunctions.AnimateMenus == 0)
            {
                MinMod = 0.45f;
                MaxMod = 0.55f;
            }
            if (StaticFunctions.AnimateMenus == 2)
            {
                MinMod = 0.1f;
                MaxMod = 0.9f;
            }
            if (StaticFunctions.AnimateMenus == 3)
            {
                MinMod = 0.05f;
                MaxMod = 0.95f;
            }


            // Alpha is read back from the first Image found each frame, so the step builds on the
            // alpha that the previous frame wrote.
            while (Alpha > 0)
            {
                bool first = true;
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Image[] imgs = Buttons[i].GetComponentsInChildren<Image>();
                    Text[] texts = Buttons[i].GetComponentsInChildren<Text>();
                    foreach (Image img in imgs)
                    {
                        if (first)
                        {
                            if (Away)
                            {
                                Alpha = img.color.a;
                            }
                            else
                            {
                                // On a fade-in, Alpha is stored offset by 1 so the exit test below
                                // can tell when the image has reached full opacity: an image at
                                // alpha 1 gives Alpha 2.
                                Alpha = img.color.a + 1;
                            }
                            first = false;
                        }
                        float AlphaMod;
                        if (Away)
                        {
                            // Example away at 0.2: an image at 0.6 gets 0.4 this frame, and the
                            // next frame reads 0.4; negative results are clamped to 0.
                            AlphaMod = Alpha - MinMod;
                            if (AlphaMod < 0)
                            {
                                AlphaMod = 0;
                            }
                        }
                        else
                        {
                            // Example in at 0.2: an image at 0.4 gives Alpha 1.4 and gets 0.6;
                            // results above 1 are clamped to 1.
                            AlphaMod = Alpha - MaxMod;
                            if (AlphaMod > 1)
                            {
                                AlphaMod = 1;
                            }
                        }
                        img.color = new Color(img.color.r, img.color.g, img.color.b, AlphaMod);
                    }
                    foreach (Text text in texts)
                    {
                        // Texts are faded only once an Image has set Alpha this frame, and they
                        // get the same alpha as the images.
                        if (!first)
                        {
                            float AlphaMod;
                            if (Away)
                            {
                                AlphaMod = Alpha - MinMod;
                                if (AlphaMod < 0)
                                {
                                    AlphaMod = 0;
                                }
                            }
                            else
                            {
                                AlphaMod = Alpha - MaxMod;
                                if (AlphaMod > 1)
                                {
                                    AlphaMod = 1;
                                }
                            }
                            text.color = new Color(text.color.r, text.color.g, text.color.b, AlphaMod);
                        }
                    }
                }
                // A fully opaque image ends the fade-in. -1 is used because the fade-in formula
                // keeps Alpha at 1 or higher, so the loop condition alone would never stop it; a
                // fade-out ends once the image reads 0.
                if(Alpha >= 2)
                {
                    Alpha = -1;
                }
                Debug.Log("Yelding!, " + Alpha);
                yield return null;
            }
            if(Away)
            {
                for (int i = 0; i < Buttons.Count; i++)
                {
                    Buttons[i].gameObject.SetActive(!Away);
                }
            }

            // Releases the group lock so queued or later fades on this group can run.
            MenuItemInUse[ButtonGroup] = false;
        }
        else
        {
            Debug.Log("Animation In Use");
            Delayed_Commands.Add(new DellayedCommand(ButtonGroup, Away));
        }
        Debug.Log("endYeld!");
    }

    /// <summary>
    /// Swaps in a fresh list before replaying, because a fade that finds its group still busy
    /// appends to Delayed_Commands synchronously; this keeps the foreach list unchanged and
    /// requeues that request for the next frame.
    /// </summary>
    public void ChekDelayedCommands()
    {
        if (Delayed_Commands.Count > 0)
        {
            Debug.Log("Command delayed! trying to play it");
            List<DellayedCommand> Backup = Delayed_Commands;
            Delayed_Commands = new List<DellayedCommand>();
            foreach (DellayedCommand c in Backup)
            {
                StartCoroutine(Fade(c.Saved_Buttongroup, c.Saved_Away));
            }
        }
    }
}
