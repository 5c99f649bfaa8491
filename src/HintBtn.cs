/*
 * Runs the hint menu. Each button plays a sound from GameData and then spends ChaosCoins (10 for a
 * hint or 30 seconds, 50 for the full answer) or plays a rewarded video through Unity Ads, and
 * grants the reward through HintRewarded or TimeRewarded. Coin purchases call gd.Save afterwards.
 * Start finds the hint panel, "Main Canvas" and "GameUpdateObj" by name, so those objects must be
 * in the scene. Update keeps isAdReady up to date, and the ad result handlers clear it after each
 * showing. Buying time works only when GameMode is 2.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class HintBtn : MonoBehaviour
{

    private const string RewardedZoneId = "rewardedVideo"; //placementID of reward video on unity services

    GameData gd;
    private GameObject HintAnimsGO;
    private Animation HintScroll;
    public Text videoHintText;
    public Text videoTimeText;
    /// <summary>
    /// Set to true by Update once the placement reports ready, and cleared by both ad result
    /// handlers, so each video needs a new ready report.
    /// </summary>
    private bool isAdReady = false;
    public Transform HintMenu;
    private GameObject TimerGO;
    private GameUiSetup GUS;
    private GameObject GUO;
    private GameUpdate GU;
    public Text answerText;

    void Start()
    {
        gd = GameData.Instance;

        HintAnimsGO = GameObject.Find("HintPanel");
        HintScroll = HintAnimsGO.GetComponent<Animation>();

        TimerGO = GameObject.Find("Main Canvas");
        GUS = TimerGO.GetComponent<GameUiSetup>();

        GUO = GameObject.Find("GameUpdateObj");
        GU = GUO.GetComponent<GameUpdate>();

        answerText.gameObject.SetActive(false);
    }
    void Update()
    {
        // The labels are written before the readiness check below, so they switch to the ready
        // text one frame after the ad becomes ready.
        if (isAdReady)
        {
            videoHintText.text = "Watch a Video for a Free Hint";
            videoTimeText.text = "Watch a short video for an extra 30 Seconds";
        }
        else
        {
            videoHintText.text = "Waiting to Find Video";
            videoTimeText.text = "Waiting to Find Video";
        }
        if (Advertisement.IsReady(RewardedZoneId))
        {
            isAdReady = true;
        }
    }

    public void HintOpenClick()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
        HintScroll.Play("HintMenuOpen");
    }
    public void HintCloseClick()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
        // Closing moves the menu to world position (-1000, 0, 400). It is not deactivated, so
        // HintOpenClick's animation can bring it back.
        Vector3 offScreen = Vector3.zero;
        offScreen.x = -1000f;
        offScreen.y = 0f;
        offScreen.z = 400f;
        HintMenu.transform.position = offScreen;
    }

    public void HintCoinClick()
    {
        // Coins are taken before the hint is granted, and gd.Save runs last so the saved balance
        // includes the deduction.
        if (gd.ChaosCoinAmount >= 10)
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxCoin, gd.audioVolume);
            gd.ChaosCoinAmount = gd.ChaosCoinAmount - 10;
            HintCloseClick();
            HintRewarded();
            gd.Save();
        }
        else
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxError, gd.audioVolume);
        }
    }

    public void HintAnswerClick()
    {
        if (gd.ChaosCoinAmount >= 50)
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxCoin, gd.audioVolume);
            gd.ChaosCoinAmount = gd.ChaosCoinAmount - 50;
            HintCloseClick();
            // The answer is looked up with the same WhichPic(LevelDone) index that LetterSpawn
            // uses to build the letter buttons.
            answerText.text = gd.LevelAnswers[gd.WhichPic(gd.LevelDone)];
            answerText.gameObject.SetActive(true);
            gd.Save();
        }
        else
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxError, gd.audioVolume);
        }
    }

    public void HintVideoClick()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
        if (!isAdReady)
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxError, gd.audioVolume);
            return;
        }
        gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
        // The Ads SDK calls HandleShowResults when the video ends. Only a finished view grants the
        // hint.
        ShowOptions options = new ShowOptions { resultCallback = HandleShowResults };

        Advertisement.Show(RewardedZoneId, options);
    }

    void HandleShowResults(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxCoin, gd.audioVolume);
                HintRewarded();
                HintCloseClick();
                break;
            case ShowResult.Skipped:
                gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxError, gd.audioVolume);
                break;
            case ShowResult.Failed:
                gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxError, gd.audioVolume);
                break;
        }
        // Cleared whatever the result, so the labels show the waiting text until Update sees the
        // placement ready again.
        isAdReady = false;
    }

    public void TimeCoinClick()
    {
        // Time can be bought only in GameMode 2. Any other mode plays the error sound and takes no
        // coins.
        if (gd.GameMode == 2)
        {
            if (gd.ChaosCoinAmount >= 10)
            {
                gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxCoin, gd.audioVolume);
                gd.ChaosCoinAmount = gd.ChaosCoinAmount - 10;
                HintCloseClick();
                TimeRewarded();
                gd.Save();
            }
            else
            {
                gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxError, gd.audioVolume);
            }
        }
        else
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxError, gd.audioVolume);
        }

    }

    public void TimeVideoClick()
    {
        if (gd.GameMode == 2)
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
            if (!isAdReady)
            {
                gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxError, gd.audioVolume);
                return;
            }
            gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxBtnClick, gd.audioVolume);
            // Same flow as HintVideoClick, but the result goes to HandleShowTimeResults, which
            // grants time instead of a hint.
            ShowOptions options = new ShowOptions { resultCallback = HandleShowTimeResults };

            Advertisement.Show(RewardedZoneId, options);
        }
        else
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxError, gd.audioVolume);
        }
    }
    void HandleShowTimeResults(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Unlike the coin purchase, this path does not call gd.Save after granting the
                // reward.
                gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxCoin, gd.audioVolume);
                TimeRewarded();
                HintCloseClick();
                break;
            case ShowResult.Skipped:
                gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxError, gd.audioVolume);
                break;
            case ShowResult.Failed:
                gameObject.GetComponent<AudioSource>().PlayOneShot(gd.sfxError, gd.audioVolume);
                break;
        }
        isAdReady = false;
    }

    /// <summary>
    /// Grants one hint. It turns off backspace and bumps achievements 18 to 20. Number 18 is
    /// reported with its index, while 19 and 20 are incremented by 1.
    /// </summary>
    public void HintRewarded()
    {
        gd.canBackSpace = false;
        gd.achievValue[18]++;
        gd.NonIncrementAchiev(gd.googleAchievString[18], 18);

        gd.achievValue[19]++;
        gd.IncrementAchiev(gd.googleAchievString[19], 1);

        gd.achievValue[20]++;
        gd.IncrementAchiev(gd.googleAchievString[20], 1);

        // Sets only the first hintUsed flag that is still false. The first hint sets just
        // hintUsed1. Each later hint, up to hintUsed17, also calls GU.AnswerWrong, so the second
        // hint sets hintUsed2 and calls it once. Once all 17 flags are true, only the achievement
        // and backspace changes above happen.
        if (!gd.hintUsed1)
        {
            gd.hintUsed1 = true;
        }
        else
       if (!gd.hintUsed2)
        {
            gd.hintUsed2 = true;
            GU.AnswerWrong();
        }
        else
         if (!gd.hintUsed3)
        {
            gd.hintUsed3 = true;
            GU.AnswerWrong();
        }
        else
         if (!gd.hintUsed4)
        {
            gd.hintUsed4 = true;
            GU.AnswerWrong();
        }
        else
         if (!gd.hintUsed5)
        {
            gd.hintUsed5 = true;
            GU.AnswerWrong();
        }
        else
        if (!gd.hintUsed6)
        {
            gd.hintUsed6 = true;
            GU.AnswerWrong();
        }
        else
        if (!gd.hintUsed7)
        {
            gd.hintUsed7 = true;
            GU.AnswerWrong();
        }
        else
        if (!gd.hintUsed8)
        {
            gd.hintUsed8 = true;
            GU.AnswerWrong();
        }
        else
        if (!gd.hintUsed9)
        {
            gd.hintUsed9 = true;
            GU.AnswerWrong();
        }
        else
        if (!gd.hintUsed10)
        {
            gd.hintUsed10 = true;
            GU.AnswerWrong();
        }
        else
        if (!gd.hintUsed11)
        {
            gd.hintUsed11 = true;
            GU.AnswerWrong();
        }
        else
        if (!gd.hintUsed12)
        {
            gd.hintUsed12 = true;
            GU.AnswerWrong();
        }
        else
        if (!gd.hintUsed13)
        {
            gd.hintUsed13 = true;
            GU.AnswerWrong();
        }
        else
        if (!gd.hintUsed14)
        {
            gd.hintUsed14 = true;
            GU.AnswerWrong();
        }
        else
        if (!gd.hintUsed15)
        {
            gd.hintUsed15 = true;
            GU.AnswerWrong();
        }
        else
        if (!gd.hintUsed16)
        {
            gd.hintUsed16 = true;
            GU.AnswerWrong();
        }
        else
        if (!gd.hintUsed17)
        {
            gd.hintUsed17 = true;
            GU.AnswerWrong();
        }
    }
    public void TimeRewarded()
    {
        // Buying time adds the 30 seconds that the button promises.
        GUS.Seconds += 30;
        // Carries whole minutes, for example 45 + 30 = 75 seconds becomes Minutes + 1 and 15
        // seconds. A single subtraction is enough while Seconds started below 90.
        if (GUS.Seconds >= 60) { GUS.Minutes++; GUS.Seconds -= 60; }
    }
}
