using UnityEngine;

/// <summary>
/// A letter tile: LetterSpawn sets the letter and its order number on the template before each copy.
/// </summary>
public class SelectLetterBTN : MonoBehaviour {
	public int letOrderNum;
	public char whichLetter;
}
