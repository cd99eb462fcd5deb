/*
 * Keeps state shared across scenes in static fields and helpers: the final-test question list with
 * its per-question result lists, a countdown, one audio source with its clips, settings flags,
 * sponsor data and lookups from type codes to names. SaveList shuffles and stores questions. After
 * that, GetCurrentQuestion and SetFacitValue both use FinalTestQuestionNumber as their index, so
 * GenerateFacit has to run before results are recorded. StartTimer has to run before GetTimeLeft
 * or ChekTimeRequierment give sensible values, and SetAudio has to run before PlaySound is called
 * while unmuted.
 */
using UnityEngine;
using System.Collections.Generic;


public static class StaticFunctions{




	/// <summary>
	/// Holds the shuffled final-test questions after SaveList. SavedBackUpList refers to this same
	/// object until resetList replaces SavedList.
	/// </summary>
	public static List<FinalTestQuestions> SavedList=new List<FinalTestQuestions>();
	public static List<FinalTestQuestions> CorectedSavedList=new List<FinalTestQuestions>();
	private static List<FinalTestQuestions> SavedBackUpList=new List<FinalTestQuestions>();
	/// <summary>
	/// QuestionFacit, MarkedList and AnsweredList get their size from their Generate methods, which
	/// append 71 entries each and never clear first. Only QuestionFacit has a reset method here.
	/// </summary>
	private static List<bool> QuestionFacit=new List<bool>();
	public static List<bool> MarkedList=new List<bool>();
	public static List<int> AnsweredList=new List<int>();
	public static bool FinalTestDone=false;
	public static bool InspectQuestion=false;
	public static bool FinalTestStarted=false;
	public static int totalPoints=0;
	public static int SavedStatistics=40;
	public static int LastClick=4; 
	public static bool Displayed=false;
	/// <summary>
	/// Both keep their default values until StartTimer sets them.
	/// </summary>
	static System.DateTime TimeStarted;
	static System.TimeSpan MaxTime;
	static AudioSource audio;
	public static bool EndedTest=false;
	static AudioClip[] sounds;
	public static bool MuteSound=false;
	public static int AnimateMenus=1;
	public static int MissionProgress=1;
	public static bool AnimateBG=true;
	public static int MissionInProgress=0;
	public static bool LoadedNumberEachOfUserQuestions=false;
	public static int UD_FordonetNumberOfQ=0;
	public static int UD_ManniskanNumberOfQ=0;
	public static int UD_MiljoNumberOfQ=0;
	public static int UD_ReglerNumberOfQ=0;
	public static int UD_ForadiskasituationerNumberOfQ=0;
	public static List<PlayerDefinedQuestionID> UserQuestionsList=null;
	public static bool UserQuestionListLoaded=false;
	public static string Current_Menu="MainMenu";
	public static int EditOwnQuestion=-1;
	public static bool FullVersion=false;
	public static int NumOfFreeMissions=8;
	public static int AppVersion=2;



	/// <summary>
	/// SponsorsList reads the URL, Description and ImgID keys of each entry. ImgID must parse to an
	/// index into its Loggos array for a logo to show.
	/// </summary>
	public static List<Dictionary<string, string>> Sponsors=new List<Dictionary<string, string>>
	{
		new Dictionary<string, string>
		{
			{"Xcord", "1023123" },
			{"Ycord", "1023123" },
			{"Description", "Söker sponsorer!" },
			{"ImgID", "0" },
			{"Name", "Söker Sponsorer" },
			{"URL", "https://www.sponsor-site.example/index.html?id=2" }
		}
	};


	/// <summary>
	/// Each key maps to the other members of its group and never to itself. The relation is
	/// symmetric: if B is listed under A, then A is listed under B.
	/// </summary>
	public static Dictionary<string, List<string>> ForbidenCombinations=new Dictionary<string, List<string>>
	{
		{ "symboltavla", new List<string>(){"laddplats"}},
		{ "laddplats", new List<string>(){"symboltavla"}},
		{ "avstånd", new List<string>(){"avstånd till stopplikt", "vägsträckans längd"}},
		{ "vägsträckans längd", new List<string>(){"avstånd till stopplikt", "avstånd"}},
		{ "avstånd till stopplikt", new List<string>(){"avstånd", "vägsträckans längd"}},
		{ "tidsangivelse", new List<string>(){"parkeringsskiva", "särskilda bestämmelser för stannande och parkering", "tillåten tid för parkering"}},
		{ "parkeringsskiva", new List<string>(){"tidsangivelse", "särskilda bestämmelser för stannande och parkering", "tillåten tid för parkering"}},
		{ "tillåten tid för parkering", new List<string>(){"tidsangivelse", "särskilda bestämmelser för stannande och parkering", "parkeringsskiva"}},
		{ "särskilda bestämmelser för stannande och parkering", new List<string>(){"parkeringsskiva", "tidsangivelse", "tillåten tid för parkering"}}
	};

	/// <summary>
	/// Set by SaveList and cleared by resetList and ResetQuestionEnginePrefs. It is read through
	/// doListExist.
	/// </summary>
	private static bool ListExist=false;
	public static bool DisplayOverview=false;
	public static int FinalTestQuestionNumber=0;







	/// <summary>
	/// All sounds share one AudioSource, so a new clip replaces whatever is playing. Nothing plays
	/// while MuteSound is true.
	/// </summary>
	public static void PlaySound(AudioClip clip, float Volum=1)
	{
		if (!MuteSound) {
			GetAudio ().clip = clip;
			GetAudio ().volume = Volum;
			GetAudio ().Play ();
		}
	}


	/// <summary>
	/// Besides writing default PlayerPrefs keys, it zeroes FinalTestQuestionNumber and empties
	/// SavedList.
	/// </summary>
	public static void ResetQuestionEnginePrefs()
	{
		PlayerPrefs.SetInt ("Type" ,1);
		PlayerPrefs.SetInt("QuestionNumber", 1);
		PlayerPrefs.SetInt("QuestionToUse", -1);
		PlayerPrefs.SetString("UsedQuestions", "");
		PlayerPrefs.SetInt ("score", 0);
		PlayerPrefs.SetInt ("endofSet", 0);
		PlayerPrefs.SetInt ("Correct", 1);
		FinalTestQuestionNumber = 0;
		ListExist = false;
		DisplayOverview = false;
		resetList();
	}





	public static void SetSounds(AudioClip[] A)
	{
		sounds = A;
	}

	public static AudioClip[] GetSounds()
	{
		return sounds;
	}

	public static AudioClip GetSoundAtID(int ID)
	{
		// ID indexes straight into the array given to SetSounds, with no range check.
		return sounds [ID];
	}

	public static AudioSource GetAudio()
	{
		return audio;
	}


	public static void SetAudio(AudioSource A)
	{
		audio = A;
	}



	public static void StartTimer()
	{
		TimeStarted=System.DateTime.UtcNow;
		// The limit is fifty minutes and two seconds, so ten minutes after this call GetTimeLeft
		// returns "40:2".
		MaxTime = new System.TimeSpan(0,50,02);
	}


	public static string GetTimeLeft()
	{
		System.TimeSpan Result = MaxTime - (System.DateTime.UtcNow - TimeStarted);
		// The parts are not zero-padded, and after the limit they turn negative, so five seconds
		// over shows "0:-5".
		return "" + Result.Minutes + ":" + Result.Seconds;

	}

	public static bool ChekTimeRequierment()
	{
		System.TimeSpan Result = MaxTime - (System.DateTime.UtcNow - TimeStarted);
		// Time counts as out once the whole remaining span is negative.
		if (Result.TotalSeconds < 0) {
			return false;
		} else
			return true;
	}


	public static void ResetFacit()
	{
		QuestionFacit = new List<bool> ();
	}

	public static void GenerateFacit()
	{
		// i runs from 0 through 70, adding 71 slots, so question indexes 0 to 70 are valid.
		for (int i = 0; i <= 70; i++) {
			QuestionFacit.Add (false);
		}
	}

	public static void GenerateMarkList()
	{
		for (int i = 0; i <= 70; i++) 
		{
			MarkedList.Add (false);
		}
	}

	public static void GenerateAnsweredList()
	{
		for (int i = 0; i <= 70; i++) {
			AnsweredList.Add (-1);
		}
	}

	public static void SetFacitValue(bool correct)
	{
		// Writes at the current question index. Until GenerateFacit has filled the list, this
		// indexer throws ArgumentOutOfRangeException.
		QuestionFacit[FinalTestQuestionNumber] = correct;
	}

	public static bool GetFacitValue(int questionNumber)
	{
		return QuestionFacit[questionNumber];
	}




	/// <summary>
	/// L and SavedList are one object, and the shuffle empties it. The caller's list therefore ends
	/// empty, and the returned list is a new one holding the same items in random order.
	/// </summary>
	public static List<FinalTestQuestions> SaveList(List<FinalTestQuestions> L)
	{
		SavedList = L;
		ScrambleQuestions ();
		SavedBackUpList = SavedList;
		ListExist = true;
		return SavedList;
	}

	public static bool doListExist () 
	{
		return ListExist;
	}
	private static void ScrambleQuestions()
	{
		List<FinalTestQuestions> NewList=new List<FinalTestQuestions>();

		// Each pass moves a randomly picked item from SavedList to the end of NewList until
		// SavedList is empty, which yields a permutation. The second pass shuffles the result of
		// the first.
		System.Random NumberGenerater=new System.Random();

		//first scrmble
		while (SavedList.Count > 0) {
			System.Random rand=new System.Random();
			int RndIndx=rand.Next(SavedList.Count);

			FinalTestQuestions Q=SavedList[RndIndx];

			NewList.Add(Q);

			SavedList.RemoveAt(RndIndx);
		}

		SavedList = NewList;
		NewList=new List<FinalTestQuestions>();

		//second scramble
		while (SavedList.Count > 0) {
			int RndIndx=NumberGenerater.Next(SavedList.Count);

			FinalTestQuestions Q=SavedList[RndIndx];

			NewList.Add(Q);

			SavedList.RemoveAt(RndIndx);
		}

		SavedList = NewList;
	}

	public static FinalTestQuestions GetCurrentQuestion()
	{

		// Valid only while FinalTestQuestionNumber is below SavedList.Count.
		return SavedList[FinalTestQuestionNumber];
	}

	public static void resetList()
	{
		// SavedBackUpList keeps pointing at the previous list.
		SavedList=new List<FinalTestQuestions>();
		ListExist = false;
	}


	/// <summary>
	/// Entries are split on '£', so "a£b£c" gives three strings. A stored value of two characters
	/// or fewer gives null, and so does a missing key, which reads as empty.
	/// </summary>
	public static string[] GetStatistics()
	{
		string fieldstring = "";
		try
		{
			fieldstring = PlayerPrefs.GetString("Statistics");
			Debug.Log ("Stats: "+fieldstring);
		}
		catch
		{ return null; }

		if (fieldstring.Length > 2) {
			string[] SplitList = fieldstring.Split ('£');
			return SplitList;
		} else
			return null;
	}
	/// <summary>
	/// Returns the question count for a type code: 26 for codes 1 to 5, the listed sizes for 6 to
	/// 14, and 0 for any other code.
	/// </summary>
	public static int GetNumberOfQuestionInSet(int Qnum)
	{
		// människan
		if (Qnum == 1) {				
			return 26;
		}
		//fordonet
		if (Qnum == 2) {
			return 26;
		}
		//regler
		if (Qnum == 3) {
			return 26;
		}
		//förädiska
		if (Qnum == 4) {
			return 26;
		}
		//miljön
		if (Qnum == 5) {
			return 26;
		}
		if (Qnum == 6) {
			return 60;
		}
		if (Qnum == 7) {
			return 24;
		}
		if (Qnum == 8) {
			return 36;
		}
		if (Qnum == 9) {
			return 10;
		}
		if (Qnum == 10) {
			return 20;
		}
		//var
		if (Qnum == 11) {
			return 30;
		}
		if (Qnum == 12) {
			return 7;
		}
		if (Qnum == 13) {
			return 25;
		}
		//slutprov
		if (Qnum == 14) {
			return 65;
		}

		return 0;
	}

	/// <summary>
	/// Turns an index from 0 to 13 into a type code, and GetCategory of the result names the same
	/// category as HighScoreLoadeList of the index. For example, index 0 gives code 2, and both
	/// name Fordonet. Any other input gives 0.
	/// </summary>
	public static int GetTranslation(int Qnum)
	{
		if (Qnum == 0) {				
			return 2;
		}
		if (Qnum == 2) {				
			return 1;
		}
		if (Qnum == 1) {
			return 3;
		}
		if (Qnum == 3) {				
			return 4;
		}
		if (Qnum == 5) {
			return 14;
		}
		if (Qnum == 6) {				
			return 10;
		}
		if (Qnum == 7) {
			return 13;
		}
		if (Qnum == 8) {				
			return 8;
		}
		if (Qnum == 9) {
			return 12;
		}
		if (Qnum == 10) {
			return 7;
		}

		if (Qnum == 11) {
			return 11;
		}

		if (Qnum == 12) {
			return 9;
		}

		if (Qnum == 13) {
			return 6;
		}

		if (Qnum == 4) {
			return 5;
		}
		return 0;
	}



	public static string HighScoreLoadeList(int QuestionType)
	{
		if (QuestionType == 2) {
			return "Människan";
		}
		if (QuestionType == 0) {
			return "Fordonet";
		}
		if (QuestionType == 1) {
			return "Regler och signaler";
		}
		if (QuestionType == 3) {
			return "Förädiska Situationer";
		}
		if (QuestionType == 4) {
			return "Miljön och ECO-Drive";
		}
		if (QuestionType == 13) {
			return "Lokaliseringsmärken";
		}
		if (QuestionType == 10) {
			return "Anvisningsmärken";
		}
		if (QuestionType == 8) {
			return "Förbudsmärken";
		}
		if (QuestionType == 12) {
			return "Påbudsmärken";
		}
		if (QuestionType == 6) {
			return "Tillägstavlor";
		}
		if (QuestionType == 11) {
			return "Varningsmärken";
		}
		if (QuestionType == 9) {
			return "Väjningsplikt";
		}
		if (QuestionType == 7) {
			return "Vägmarkeringar";
		}
		if (QuestionType == 5) {
			return "Slutprov";
		}

		return "okänt";
	}

	/// <summary>
	/// A Qtype of -1 reads the code from the PlayerPrefs key Type, which gives 0 when unset and so
	/// "okänt". Codes 20 to 24 name the same categories as 2, 1, 5, 3 and 4, and 25 and 26 share
	/// one name. With Stringret false, the code itself is returned as text.
	/// </summary>
	public static string GetCategory(bool Stringret=true, int Qtype=-1)
	{
		int Type=0;

		if (Qtype != -1) {
			Type = Qtype;
		} else {
			Type=PlayerPrefs.GetInt("Type");
		}

		if (Stringret) {
			if (Type == 1 || Type == 21) {
				return "Människan";
			}
			if (Type == 2  || Type == 20) {
				return "Fordonet";
			}
			if (Type == 3  || Type == 23) {
				return "Regler och signaler";
			}
			if (Type == 4  || Type == 24) {
				return "Förädiska Situationer";
			}
			if (Type == 5  || Type == 22) {
				return "Miljön och ECO-Drive";
			}
			if (Type == 6) {
				return "Lokaliseringsmärken";
			}
			if (Type == 7) {
				return "Anvisningsmärken";
			}
			if (Type == 8) {
				return "Förbudsmärken";
			}
			if (Type == 9) {
				return "Påbudsmärken";
			}
			if (Type == 10) {
				return "Tillägstavlor";
			}
			if (Type == 11) {
				return "Varningsmärken";
			}
			if (Type == 12) {
				return "Väjningsplikt";
			}
			if (Type == 13) {
				return "Vägmarkeringar";
			}
			if (Type == 14) {
				return "Slutprov";
			}
			if (Type == 25) {
				return "Blandade frågor";
			}
			if (Type == 26) {
				return "Blandade frågor";
			}
			return "okänt";
		} else
			return "" + Type;
	}
		
}
