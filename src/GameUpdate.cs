using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the answer row: the letters the hints have revealed, blanks for the rest.
/// </summary>
public class GameUpdate : MonoBehaviour {
	GameData gd;

	public Text answerRow;

	void Start () {
		gd = GameData.Instance;
	}

	/// <summary>
	/// Puts the answer row back to what the hints have revealed: the current answer's first
	/// letters, one for each hint flag set.
	/// </summary>
	public void AnswerWrong(){
		string answer = gd.LevelAnswers[gd.WhichPic(gd.LevelDone)].ToUpper();
		bool[] hints = { gd.hintUsed1, gd.hintUsed2, gd.hintUsed3, gd.hintUsed4, gd.hintUsed5, gd.hintUsed6,
			gd.hintUsed7, gd.hintUsed8, gd.hintUsed9, gd.hintUsed10, gd.hintUsed11, gd.hintUsed12, gd.hintUsed13,
			gd.hintUsed14, gd.hintUsed15, gd.hintUsed16, gd.hintUsed17 };
		int shown = System.Math.Min(hints.Count(h => h), answer.Length);
		answerRow.text = answer.Substring(0, shown).PadRight(answer.Length, '_');
	}
}
