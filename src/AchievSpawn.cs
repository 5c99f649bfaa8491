using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the achievements list, one item per achievement copied from a template, and empties it
/// when the menu raises gd.achievDestroy.
/// </summary>
public class AchievSpawn : MonoBehaviour {
	GameData gd;

	public GameObject AchievItem;
	public Text AchievText;

	void Start () {
		gd = GameData.Instance;
	}

	void Update () {
		if (gd.achievDestroy){
			for (int i = transform.childCount - 1; i >= 0; i--){
				Destroy(transform.GetChild(i).gameObject);
			}
		}
	}

	public void AchievSpawnFun(){
		for (int i = 0; i < gd.achievPer.Length; i++){
			// The template's text is set before each Instantiate so the copy carries it.
			AchievText.text = "Achievement " + (i + 1) + ": " + gd.achievValue[i] + "/" + gd.achievMaxValue[i] + " (" + gd.achievPer[i].ToString("0") + "%)";
			GameObject item = Instantiate(AchievItem, Vector3.zero, Quaternion.identity);
			item.transform.SetParent(transform);
		}
	}
}
