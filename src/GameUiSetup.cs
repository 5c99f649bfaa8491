using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The timed mode's clock: counts down in mode 2 and shows M:SS, stopping at 0:00.
/// </summary>
public class GameUiSetup : MonoBehaviour {
	GameData gd;

	public Text timerText;
	public int Minutes = 2;
	public float Seconds;

	void Start () {
		gd = GameData.Instance;
	}

	void Update () {
		if (gd.GameMode != 2) return;
		Seconds -= Time.deltaTime;
		if (Seconds < 0){
			if (Minutes > 0){
				Minutes--;
				Seconds += 60f;
			}
			else{
				Seconds = 0;
			}
		}
		timerText.text = Minutes + ":" + ((int)Seconds).ToString("00");
	}
}
