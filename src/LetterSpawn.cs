/*
 * Builds the letter buttons for the current puzzle. SpawnLetterButons takes the answer from
 * GameData, pads it with random letters to 16 characters and shuffles them with RandomOrder. It
 * then creates one LetterButton prefab per character under LetterWindow. Just before each
 * Instantiate, the letter's sprite is written to LetterImage, and its character and running order
 * number are written to LetBtn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LetterSpawn : MonoBehaviour
{
    GameData gd;
    public GameObject LetterButton;
    public GameObject LetterWindow;
    public Image LetterImage;
    public Sprite LetterSprite;
    GameObject instantiated;
    public int letterCount = 0;
    public int letterLength = 0;
    public SelectLetterBTN LetBtn;
    static Dictionary<string, int> gm;

    void Start()
    {
        gd = GameData.Instance;
        SpawnLetterButons();
    }

    public void SpawnLetterButons()
    {
        // The counters and LetBtn.letOrderNum are reset so a second call numbers its buttons from
        // 1 again.
        int Current = gd.WhichPic(gd.LevelDone);
        letterCount = 0;
        letterLength = 0;
        LetBtn.letOrderNum = 0;
        if (gd.GameMode == 0)
        {
            letterLength = 16;
        }
        else
        {
            letterLength = 16;
        }

        //Get the answer for the puzzle and convert to 
        var CurrentAnswer = gd.LevelAnswers[Current].ToUpper(); //make sure its upper case
        char[] CharAnswer = CurrentAnswer.ToCharArray(0, CurrentAnswer.Length); //convert string into char[] array
        // The answer must be at most 16 characters. A longer one makes NumExtra negative, and
        // allocating ExtraLetters then throws. For example, "CAT" needs 13 extra letters.
        int NumExtra = letterLength - CharAnswer.Length; //number of extra letters to add
        string RangeStr = "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; //lookup string
        char[] ExtraLetters = new char[NumExtra];

        // With an answer of exactly 16 letters ExtraLetters is empty and no padding is added.
        if (CharAnswer.Length < letterLength)
        {
            for (int i = 0; i < ExtraLetters.Length; i++)
            {
                // The int overload's upper bound is exclusive, so the index runs from 0 to 25 and
                // every letter from A to Z can be chosen.
                ExtraLetters[i] = RangeStr[UnityEngine.Random.Range(0, RangeStr.Length)];
            }
        }

        //combine to make a final [] array
        char[] CharFinalArray = new char[letterLength];
        // The answer fills the first slots and the padding follows. For "CAT", slots 0 to 2 hold
        // C, A and T, and slots 3 to 15 hold random letters.
        CharAnswer.CopyTo(CharFinalArray, 0);
        ExtraLetters.CopyTo(CharFinalArray, CharAnswer.Length);

        //Slightly randomize the order of the letters in button array
        foreach (var c in RandomOrder(CharFinalArray))
        {
            letterCount++;
            LetBtn.letOrderNum++;
            LetterImage.sprite = GetLetterImage(c);
            LetBtn.whichLetter = c;
            instantiated = Instantiate(LetterButton, Vector3.zero, Quaternion.identity);
            instantiated.transform.SetParent(LetterWindow.transform);
            instantiated.transform.localScale = Vector3.one;
        }
    }


    /// <summary>
    /// Shuffles the array in place and returns the same array.
    /// </summary>
    public char[] RandomOrder(char[] a) //Randomize the order of aray
    {

        for (int i = a.Length - 1; i > 0; i--)
        {

            //Pick a random index
            int rndSlot = UnityEngine.Random.Range(0, i);

            //Swap
            char temp = a[i];
            a[i] = a[rndSlot];
            a[rndSlot] = temp;

        }
        return a; //return new order
    }

    /// <summary>
    /// Maps A to Z onto LetterImages indexes 0 to 25, a space to 26 and an underscore to 27. For
    /// example, 'c' becomes "C" and gets index 2. Any other character leaves the field unchanged,
    /// so the previously returned sprite comes back.
    /// </summary>
    public Sprite GetLetterImage(char c)
    {
        string key = c.ToString();
        switch (key.ToUpper())
        {
            case "A": LetterSprite = gd.LetterImages[0]; break;
            case "B": LetterSprite = gd.LetterImages[1]; break;
            case "C": LetterSprite = gd.LetterImages[2]; break;
            case "D": LetterSprite = gd.LetterImages[3]; break;
            case "E": LetterSprite = gd.LetterImages[4]; break;
            case "F": LetterSprite = gd.LetterImages[5]; break;
            case "G": LetterSprite = gd.LetterImages[6]; break;
            case "H": LetterSprite = gd.LetterImages[7]; break;
            case "I": LetterSprite = gd.LetterImages[8]; break;
            case "J": LetterSprite = gd.LetterImages[9]; break;
            case "K": LetterSprite = gd.LetterImages[10]; break;
            case "L": LetterSprite = gd.LetterImages[11]; break;
            case "M": LetterSprite = gd.LetterImages[12]; break;
            case "N": LetterSprite = gd.LetterImages[13]; break;
            case "O": LetterSprite = gd.LetterImages[14]; break;
            case "P": LetterSprite = gd.LetterImages[15]; break;
            case "Q": LetterSprite = gd.LetterImages[16]; break;
            case "R": LetterSprite = gd.LetterImages[17]; break;
            case "S": LetterSprite = gd.LetterImages[18]; break;
            case "T": LetterSprite = gd.LetterImages[19]; break;
            case "U": LetterSprite = gd.LetterImages[20]; break;
            case "V": LetterSprite = gd.LetterImages[21]; break;
            case "W": LetterSprite = gd.LetterImages[22]; break;
            case "X": LetterSprite = gd.LetterImages[23]; break;
            case "Y": LetterSprite = gd.LetterImages[24]; break;
            case "Z": LetterSprite = gd.LetterImages[25]; break;
            case " ": LetterSprite = gd.LetterImages[26]; break;
            case "_": LetterSprite = gd.LetterImages[27]; break;
            default: break;
        }
        return LetterSprite;
    }
}
