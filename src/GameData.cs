using System.Linq;
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// The game's shared state, on an object of each scene: loaded from PlayerPrefs on Awake and
/// written back by Save.
/// </summary>
public class GameData : MonoBehaviour {

	public static GameData Instance;

	public enum CurrDevice { ANDROID, IOS, OTHER }
	public CurrDevice currDevice;

	public int ChaosCoinAmount;
	public int LevelDone;
	public int GameMode;
	public bool purchaseMade;
	public bool isLoggedIn;
	public bool canBackSpace;
	public bool achievDestroy;
	public float audioVolume = 1f;
	public bool hintUsed1, hintUsed2, hintUsed3, hintUsed4, hintUsed5, hintUsed6, hintUsed7, hintUsed8, hintUsed9,
		hintUsed10, hintUsed11, hintUsed12, hintUsed13, hintUsed14, hintUsed15, hintUsed16, hintUsed17;

	public int[] achievValue = new int[35];
	// Percent done of each achievement, as CalcAchievments leaves it for the achievements list.
	public double[] achievPer = new double[35];

	public string[] LevelAnswers = { "SUNFLOWER", "LIGHTHOUSE", "ICE CREAM", "RAINBOW", "TEDDY BEAR" };
	public string[] googleAchievString = Enumerable.Range(0, 35).Select(i => "achievement_" + i).ToArray();
	public int[] achievMaxValue = {
		10, 25, 50, 100, 150, 200, 1, 10, 50, 1, 10, 50, 1, 10, 50, 1, 10, 50,
		1, 10, 50, 1, 10, 50, 5, 10, 25, 50, 75, 100, 10, 100, 10, 25, 50 };

	public Sprite[] LetterImages = new Sprite[28];
	public AudioClip sfxBtnClick, sfxCoin, sfxError, musicIntro;
	public Sprite loginGoogleBTN, loginGameCenterBTN, logoutGoogleBTN, logoutGameCenterBTN;

#region Start Methods
	void Awake () {
		Instance = this;
		if (Application.platform == RuntimePlatform.Android){
			currDevice = CurrDevice.ANDROID;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer){
			currDevice = CurrDevice.IOS;
		}
		else{
			currDevice = CurrDevice.OTHER;
		}
		Load();
	}
#endregion
#region Save Methods
	void Load(){
		ChaosCoinAmount = PlayerPrefs.GetInt("ChaosCoinAmount", ChaosCoinAmount);
		LevelDone = PlayerPrefs.GetInt("LevelDone", LevelDone);
		GameMode = PlayerPrefs.GetInt("GameMode", GameMode);
		purchaseMade = PlayerPrefs.GetInt("purchaseMade", 0) == 1;
		isLoggedIn = PlayerPrefs.GetInt("isLoggedIn", 0) == 1;
		audioVolume = PlayerPrefs.GetFloat("audioVolume", audioVolume);
		for (int i = 0; i < achievValue.Length; i++){
			achievValue[i] = PlayerPrefs.GetInt("achievValue" + i, 0);
		}
		for (int n = 1; n <= 17; n++){
			GetType().GetField("hintUsed" + n).SetValue(this, PlayerPrefs.GetInt("hintUsed" + n, 0) == 1);
		}
	}

	public void Save(){
		PlayerPrefs.SetInt("ChaosCoinAmount", ChaosCoinAmount);
		PlayerPrefs.SetInt("LevelDone", LevelDone);
		PlayerPrefs.SetInt("GameMode", GameMode);
		PlayerPrefs.SetInt("purchaseMade", purchaseMade ? 1 : 0);
		PlayerPrefs.SetInt("isLoggedIn", isLoggedIn ? 1 : 0);
		PlayerPrefs.SetFloat("audioVolume", audioVolume);
		for (int i = 0; i < achievValue.Length; i++){
			PlayerPrefs.SetInt("achievValue" + i, achievValue[i]);
		}
		for (int n = 1; n <= 17; n++){
			PlayerPrefs.SetInt("hintUsed" + n, (bool)GetType().GetField("hintUsed" + n).GetValue(this) ? 1 : 0);
		}
		PlayerPrefs.Save();
	}
#endregion
#region Puzzle Methods
	/// <summary>
	/// The LevelAnswers index for a level; after the last answer the puzzles start over.
	/// </summary>
	public int WhichPic(int level){
		return level % LevelAnswers.Length;
	}
#endregion
#region Achievement Methods
	public void CalcAchievments(){
		for (int i = 0; i < achievPer.Length; i++){
			achievPer[i] = GetAchievPer(achievValue[i], achievMaxValue[i]);
		}
	}

	/// <summary>
	/// The percent done of an achievement, never more than 100.
	/// </summary>
	public double GetAchievPer(int value, int max){
		return System.Math.Min(100.0, value * 100.0 / max);
	}

	/// <summary>
	/// Reports a stepped achievement online, by the calls SetOnlineAchiev makes; the caller has
	/// already counted achievValue.
	/// </summary>
	public void IncrementAchiev(string id, int steps){
		if (!isLoggedIn) return;
		int i = System.Array.IndexOf(googleAchievString, id);
		if (currDevice == CurrDevice.ANDROID){
			PlayGamesPlatform.Instance.GetAchievement(id).CurrentSteps += steps;
		}
		else if (currDevice == CurrDevice.IOS){
			Social.ReportProgress(i.ToString(), GetAchievPer(achievValue[i], achievMaxValue[i]), success => {
			});
		}
	}

	/// <summary>
	/// Unlocks an unlock-only achievement online.
	/// </summary>
	public void NonIncrementAchiev(string id, int index){
		if (!isLoggedIn) return;
		if (currDevice == CurrDevice.ANDROID){
			PlayGamesPlatform.Instance.GetAchievement(id).IsUnlocked = true;
		}
		else if (currDevice == CurrDevice.IOS){
			Social.ReportProgress(index.ToString(), 100.0, success => {
			});
		}
	}
#endregion
}
