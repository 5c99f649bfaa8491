/*
 * Shows the coin count from the GameData singleton in a UI text, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuBar : MonoBehaviour {
	GameData gd;

	public Text coinAmount;

#region Start/Update Methods
	void Start () {
		gd = GameData.Instance;
	}
	
	void Update () {
		coinAmount.text = gd.ChaosCoinAmount.ToString();
	}
#endregion
#region Button Methods
	void ChaosBankClick(){

	}
#endregion	
}
