/*
 * Runs the main menu scene. Start finds the menu panels, their Animation components, the credits
 * text and the music source by GameObject name, starts the intro music, and picks the login button
 * sprite from the shared GameData singleton's device and sign-in state. UI buttons call the public
 * handlers, which move panels off screen and play slide-in animations, open store or social pages,
 * restore purchases, or sign in to the platform game service. Volume lives in GameData: the slider
 * writes it after a short delay and Update copies it to the music source every frame. After a
 * sign-in succeeds, SetOnlineAchiev pushes local achievement progress to the service.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Stores;
using UnityEngine.Purchasing;
using GooglePlayGames;
using UnityEngine.SocialPlatforms.GameCenter;

public class MainMenuBtn : MonoBehaviour {
	
	/// <summary>
	/// Shared game state, set in Start; every handler reads device, volume, sprites and achievement
	/// data through it.
	/// </summary>
	GameData gd;

	GameObject MainMenuAnimsGO;
	Animation MainMenuScroll;

	GameObject SelectMenuAnimsGO;
	Animation SelectMenuScroll;

	GameObject AchievMenuAnimsGO;
	Animation AchievMenuScroll;

	GameObject OptionsMenuAnimsGO;
	Animation OptionsMenuScroll;

	public Transform MainMenu;
	public Transform SelectMenu;
	public Transform AchievMenu;
	public Transform OptionsMenu;

	Vector3 MenuOff;

	GameObject ASO;
	AchievSpawn AS;

	GameObject CreditsGO;
	Animation CreditsScroll;

	public Slider AudioSlider;
	GameObject AudioSourceGO;
	AudioSource AudioSourceO;

	public Image loginBTN;

#region Initial Methods
	/// <summary>
	/// Each GameObject.Find must match an active scene object with exactly that name, or the
	/// following GetComponent call throws a NullReferenceException.
	/// </summary>
	void Start () {
		gd = GameData.Instance;
		
		MainMenuAnimsGO = GameObject.Find("MainMenu");
		MainMenuScroll = MainMenuAnimsGO.GetComponent<Animation>();

		SelectMenuAnimsGO = GameObject.Find("SelectMenu");
		SelectMenuScroll = SelectMenuAnimsGO.GetComponent<Animation>();

		AchievMenuAnimsGO = GameObject.Find("AchievMenu");
		AchievMenuScroll = AchievMenuAnimsGO.GetComponent<Animation>();

		OptionsMenuAnimsGO = GameObject.Find("OptionsMenu");
		OptionsMenuScroll = OptionsMenuAnimsGO.GetComponent<Animation>();

		CreditsGO = GameObject.Find("CreditText");
		CreditsScroll = CreditsGO.GetComponent<Animation>();

		AudioSourceGO = GameObject.Find("MainCanvas");
		AudioSourceO = AudioSourceGO.GetComponent<AudioSource>();


		// Only the main menu slides in at start; the sub-menus come in only through the click
		// handlers.
		MainMenuScroll.Play("MainMenuSlideOn");

		ASO = GameObject.Find("AchievScrollPanel");
		// AchievClick uses this spawner to build the achievement list.
		AS = ASO.GetComponent<AchievSpawn>();
		
		AudioSourceO.clip = gd.musicIntro;
		AudioSourceO.volume = gd.audioVolume;
		AudioSourceO.loop = true;
		AudioSourceO.Play();
		
		AudioSlider.value = gd.audioVolume;

		// On Android, activating Play Games routes the Social calls below through Google Play
		// Games; on iOS they go to Game Center, with its completion banner turned on.
		if (gd.currDevice == GameData.CurrDevice.ANDROID){
			PlayGamesPlatform.Activate();
		}
		else if (gd.currDevice == GameData.CurrDevice.IOS){
			GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		}

		// The sprite shows the action the button will take: a login sprite while signed out and a
		// logout sprite while signed in. On other devices the sprite is left unchanged.
		if (!gd.isLoggedIn){
			if (gd.currDevice == GameData.CurrDevice.ANDROID){
				loginBTN.sprite = gd.loginGoogleBTN;
			}
			else if (gd.currDevice == GameData.CurrDevice.IOS){
				loginBTN.sprite = gd.loginGameCenterBTN;
			}
		}
		else{
			if (gd.currDevice == GameData.CurrDevice.ANDROID){
				loginBTN.sprite = gd.logoutGoogleBTN;
			}
			else if (gd.currDevice == GameData.CurrDevice.IOS){
				loginBTN.sprite = gd.logoutGameCenterBTN;
			}
		}
	}
#endregion
#region	Update Methods
	/// <summary>
	/// Copying every frame lets slider changes, stored in GameData by waitaAudio, reach the music
	/// without any direct link.
	/// </summary>
	void Update(){
		AudioSourceO.volume = gd.audioVolume;
	}
#endregion
#region Select Button Methods
	/// <summary>
	/// Every sub-menu opens the same way: the main panel jumps to (-1000, 0, 400), off screen, and
	/// the sub-menu's slide-in clip plays. The click sound comes from this object's AudioSource,
	/// not from the music source.
	/// </summary>
	public void SelectClick(){
		GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
		Vector3 offScreen = Vector3.zero;
		offScreen.x = -1000f;
		offScreen.y = 0f;
		offScreen.z = 400f;
		MainMenu.transform.position = offScreen;
		SelectMenuScroll.Play("SelectMenuOn");
	}

	public void AchievClick(){
		GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
		Vector3 offScreen = Vector3.zero;
		offScreen.x = -1000f;
		offScreen.y = 0f;
		offScreen.z = 400f;
		MainMenu.transform.position = offScreen;
		AchievMenuScroll.Play("AchievMenuOn");

		// Values are recalculated before the spawner builds the list, so the list shows current
		// progress.
		gd.CalcAchievments();
		AS.AchievSpawnFun();
	}

	public void OptionsClick(){ 
        //sound on plkaying click noise
        GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);

		Vector3 offScreen = Vector3.zero; //create new Vector3 named offScreen, and set it to 0,0,0
		offScreen.x = -1000f;
		offScreen.y = 0f;
		offScreen.z = 400f;

        MainMenu.transform.position = offScreen; //dissappear the main menu off screen
        OptionsMenuScroll.Play("OptionsMenuOn"); //Slide this menu in (animations)

        // The credits scroll starts 0.5 s after the options menu begins sliding in.
        StartCoroutine(waitToScroll());
	}
#endregion
#region Back Methods
	/// <summary>
	/// All three sub-menus are moved off screen, so this works whichever one is open.
	/// </summary>
	public void BackClick(){
		GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
		Vector3 offScreen = Vector3.zero;
		offScreen.x = -1000f;
		offScreen.y = 0f;
		offScreen.z = 400f;
		SelectMenu.transform.position = offScreen;
		AchievMenu.transform.position = offScreen;
		OptionsMenu.transform.position = offScreen;
		MainMenuScroll.Play("MainMenuSlideOn");
		// The flag stays true for only 0.1 s (see waitasec), so anything that reacts to it must
		// read it within that window.
		gd.achievDestroy = true;
		StartCoroutine(waitasec());
    }

	public void AudioSlide(){
		StartCoroutine(waitaAudio());
	}

	/// <summary>
	/// Each slider event starts its own coroutine. Each one reads the slider when it fires, so
	/// after a drag the last one to run stores the final value.
	/// </summary>
	IEnumerator waitaAudio(){
		yield return new WaitForSeconds(0.1f);
		gd.audioVolume = AudioSlider.value;
	}

	public void RestorePurchase(){
		GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
		// The result is stored as it comes, so a restore that reports false also clears a saved
		// purchase flag before Save.
		Store.RestoreTransactions(bought => {
			gd.purchaseMade = bought;
			gd.Save();
		});
	}

	IEnumerator waitasec(){
		yield return new WaitForSeconds(0.1f);
		gd.achievDestroy = false;
	}
#endregion
#region Credit Methods
	IEnumerator waitToScroll(){
		yield return new WaitForSeconds(0.5f);
		CreditsScroll.Play("CreditScroll");
	}
#endregion
#region Promotion Game Methods

	/// <summary>
	/// The four promotion handlers pick the store page for the device, and any other device gets
	/// the website.
	/// </summary>
	public void CosmicClick(){
		GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
		if (gd.currDevice == GameData.CurrDevice.ANDROID){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.CysaDex.CosmicChaosAdFree");
		}
		else if (gd.currDevice == GameData.CurrDevice.IOS){
			Application.OpenURL("https://itunes.apple.com/us/app/cosmic-chaos-saga-ad-free/id1152017864?ls=1&mt=8");
		}
		else{
			Application.OpenURL("https://www.CysaDex.com");
		}
	}

	public void CandyClick(){
		GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
		if (gd.currDevice == GameData.CurrDevice.ANDROID){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.CysaDex.CandyChaosKingdomAdFree&hl=en");
		}
		else if (gd.currDevice == GameData.CurrDevice.IOS){
			Application.OpenURL("https://itunes.apple.com/us/app/candy-chaos-kingdom-ad-free/id1152022556?ls=1&mt=8");
		}
		else{
			Application.OpenURL("https://www.CysaDex.com");
		}
	}

	public void PCClick(){
		GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
		if (gd.currDevice == GameData.CurrDevice.ANDROID){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.CysaDex.PoliticalChaos");
		}
		else if (gd.currDevice == GameData.CurrDevice.IOS){
			Application.OpenURL("https://itunes.apple.com/us/app/political-chaos/id1147193667?ls=1&mt=8");
		}
		else{
			Application.OpenURL("https://www.CysaDex.com");
		}
	}

	public void PicClick(){
		GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
		if (gd.currDevice == GameData.CurrDevice.ANDROID){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.cysadex.picture");
		}
		else if (gd.currDevice == GameData.CurrDevice.IOS){
			Application.OpenURL("https://itunes.apple.com/us/app/the-whole-picture/id1142317374?ls=1&mt=8");
		}
		else{
			Application.OpenURL("https://www.CysaDex.com");
		}
	}
#endregion
#region Social Media Methods

	/// <summary>
	/// The social handlers open a fixed page whatever the device.
	/// </summary>
	public void WebClick(){
		GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
		Application.OpenURL("https://www.CysaDex.com");
	}

	public void FBClick(){
		GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
		Application.OpenURL("https://www.facebook.com/pages/Chaos-HappenZ/261826128019?ref=hl");
	}

	public void TwitterClick(){
		GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
		Application.OpenURL("https://twitter.com/CysaDexPR");
	}

	public void GoogleClick(){
		GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
		Application.OpenURL("https://plus.google.com/+Cysadex");
	}
#endregion
#region Achievment/Login Methods

	/// <summary>
	/// Sign-in is asynchronous: the flag and sprite change only in the callback when it succeeds,
	/// and a failure leaves both as they were. Sign-out updates them at once.
	/// </summary>
	public void LoginClick(){

		if (!gd.isLoggedIn){
			if (gd.currDevice == GameData.CurrDevice.ANDROID){
				Social.localUser.Authenticate(success => {
		            if (success) {
						gd.isLoggedIn = true;
						loginBTN.sprite = gd.logoutGoogleBTN;
						SetOnlineAchiev();	                 
		            }
				});	    
			}
			else if (gd.currDevice == GameData.CurrDevice.IOS){
				Social.localUser.Authenticate(success => {
		            if (success) {
						gd.isLoggedIn = true;
						loginBTN.sprite = gd.logoutGameCenterBTN;
						SetOnlineAchiev();	                 
		            }
				});	    
			}
		}
		else{
			PlayGamesPlatform.Instance.SignOut();
			
			gd.isLoggedIn = false;
			// iOS gets the Game Center login sprite, and any other device gets the Google one.
			loginBTN.sprite = gd.currDevice == GameData.CurrDevice.IOS ? gd.loginGameCenterBTN : gd.loginGoogleBTN;
		}
	}

	/// <summary>
	/// While signed out, a click only signs in and syncs progress; the achievements UI is not shown
	/// until the next click.
	/// </summary>
	public void ShowOnlineAchievClick(){

		if (gd.isLoggedIn){
			Social.ShowAchievementsUI();
		}
		else {
			Social.localUser.Authenticate(success => {
	            if (success) {
					gd.isLoggedIn = true;
					loginBTN.sprite = gd.currDevice == GameData.CurrDevice.IOS ? gd.logoutGameCenterBTN : gd.logoutGoogleBTN;
					SetOnlineAchiev();	                 
	            }
			});	    
		}
	}


	/// <summary>
	/// Walks achievement indices 0 to 34, so achievValue, googleAchievString and achievMaxValue
	/// need at least 35 entries. On iOS the index string itself is the achievement id.
	/// </summary>
	public void SetOnlineAchiev(){
		bool unlocked = false;
		for (int i=0; i<35; i++){
			// One-shot achievements: any value of 1 or more counts as unlocked, otherwise locked.
			// Both states are pushed, so iOS can receive 0 %.
			if (i == 6 || i == 9 || i == 12 || i == 15 || i == 18 || i == 21){
				if (gd.achievValue[i] >= 1) unlocked = true;
				else unlocked = false;
				if (gd.currDevice == GameData.CurrDevice.ANDROID){
					PlayGamesPlatform.Instance.GetAchievement(gd.googleAchievString[i]).IsUnlocked = unlocked;
				}
				else if (gd.currDevice == GameData.CurrDevice.IOS){
					Social.ReportProgress(i.ToString(), unlocked ? 100.0 : 0.0, success => {
					});
				}
			}
			else if (i == 30){
				// Reported only once the threshold is reached. For example, a value of 7 sends
				// nothing and a value of 12 sends 100 %.
				if (gd.achievValue[i] >= 10){
					unlocked = true;
					if (gd.currDevice == GameData.CurrDevice.ANDROID){
						PlayGamesPlatform.Instance.GetAchievement(gd.googleAchievString[i]).IsUnlocked = unlocked;
					}
					else if (gd.currDevice == GameData.CurrDevice.IOS){
						Social.ReportProgress(i.ToString(), 100.0, success => {
						});
					}
				}
			}
			else if (i == 31){
				// Same pattern as index 30, with a threshold of 100.
				if (gd.achievValue[i] >= 100){
					unlocked = true;
					if (gd.currDevice == GameData.CurrDevice.ANDROID){
						PlayGamesPlatform.Instance.GetAchievement(gd.googleAchievString[i]).IsUnlocked = unlocked;
					}
					else if (gd.currDevice == GameData.CurrDevice.IOS){
						Social.ReportProgress(i.ToString(), 100.0, success => {
						});
					}
				}
			}
			else{
				// Incremental achievements: Android gets the raw count as steps, and iOS gets the
				// percentage GetAchievPer computes from value and maximum.
				if (gd.currDevice == GameData.CurrDevice.ANDROID){
					PlayGamesPlatform.Instance.GetAchievement(gd.googleAchievString[i]).CurrentSteps = gd.achievValue[i];
				}
				else if (gd.currDevice == GameData.CurrDevice.IOS){
					Social.ReportProgress(i.ToString(), gd.GetAchievPer(gd.achievValue[i], gd.achievMaxValue[i]), success => {
					});
				}		
			}
		}
	}
#endregion
}
