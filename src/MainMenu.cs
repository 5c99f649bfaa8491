/*
 * Finds the scene object named "MainMenu" when the menu starts and plays its "MainMenuSlideOn"
 * animation. If the object or its Animation component is missing, Start throws.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    private GameObject MainMenuAnimsGO;
    private Animation MainMenuScroll;

    GameData gd;
    void Start()
    {
        gd = GameData.Instance;

        MainMenuAnimsGO = GameObject.Find("MainMenu");
        MainMenuScroll = MainMenuAnimsGO.GetComponent<Animation>();
        MainMenuScroll.Play("MainMenuSlideOn");

        if (!gd.purchaseMade)
        {

            //FREE VERSION

        }

    }

}
