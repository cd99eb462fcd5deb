/// <summary>
/// One mission: its text, the category it plays (the "Type" pref), the percentage of right answers
/// it needs, and whether answers get feedback (the "Correct" pref, 1 or 0).
/// </summary>
public class MissionFile {

	public string Text;
	public int Type;
	public int RequiermentProcentage;
	public int Correct;

	// The fourth value has no reader.
	public MissionFile(string text, int type, int requiermentProcentage, int fourthValue, int correct)
	{
		Text = text;
		Type = type;
		RequiermentProcentage = requiermentProcentage;
		Correct = correct;
	}
}
