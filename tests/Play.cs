using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state, so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the host on prefs of its own and fresh static state, runs the host's
/// commands and reads the scene's objects. Any exception that a script throws fails the test.
/// </summary>
public abstract class Play : IDisposable
{
	// The scripts' static state as the process starts, put back before each test.
	static readonly Dictionary<FieldInfo, object> initial = typeof(StaticFunctions).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
		.Concat(typeof(Missions).GetFields(BindingFlags.Static | BindingFlags.Public)).ToDictionary(f => f, f => f.GetValue(null));

	readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());

	protected Play()
	{
		Application.persistentDataPath = prefs;
		Engine.Log = TextWriter.Null;
		foreach (KeyValuePair<FieldInfo, object> field in initial)
			field.Key.SetValue(null, field.Value is IList list ? Activator.CreateInstance(list.GetType(), list) : field.Value);
	}

	public void Dispose()
	{
		if (Directory.Exists(prefs))
			Directory.Delete(prefs, true);
	}

	protected static string Start(int scene = 0)
	{
		string screen = Host.Start(scene);
		Assert.Empty(Engine.Errors);
		return screen;
	}

	protected static string Do(string command)
	{
		string screen = Host.Run(command);
		Assert.Empty(Engine.Errors);
		return screen;
	}

	/// <summary>Every object of the scene, hidden ones too.</summary>
	protected static List<GameObject> All()
	{
		List<GameObject> all = new List<GameObject>();
		Stack<Transform> open = new Stack<Transform>(Engine.roots.Select(go => go.transform).Reverse());
		while (open.Count > 0)
		{
			Transform t = open.Pop();
			all.Add(t.gameObject);
			for (int i = t.childCount - 1; i >= 0; i--)
				open.Push(t.GetChild(i));
		}
		return all;
	}

	protected static T Find<T>(string name)
	{
		return All().Where(go => go.name == name).Select(go => go.GetComponent<T>()).First(c => c != null);
	}

	protected static T Script<T>()
	{
		return All().Select(go => go.GetComponent<T>()).First(c => c != null);
	}

	protected static string QuestionText()
	{
		return Find<Transform>("Question").GetChild(0).GetComponent<Text>().text;
	}

	/// <summary>The answer buttons on the screen: the text question's, or the four signs of a sign question.</summary>
	protected static List<Button> Answers()
	{
		return All().Where(go => go.activeInHierarchy && (go.name.StartsWith("CorrectAnswere") || go.name.StartsWith("WrongAnswere")
			|| go.transform.parent != null && go.transform.parent.name == "ImageQuestion")).Select(go => go.GetComponent<Button>()).ToList();
	}

	/// <summary>The right answer's name: a text question's, or the sign that the question names.</summary>
	protected static string Right()
	{
		string question = QuestionText();
		if (!question.Contains('\''))
			return "CorrectAnswere";
		string sign = question.Split('\'')[1];
		return Answers().Single(b => b.GetComponent<Image>().sprite.name == sign).name;
	}

	protected static string Wrong()
	{
		return Answers().First(b => b.name != Right()).name;
	}
}
