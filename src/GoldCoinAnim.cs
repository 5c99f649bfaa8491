/*
 * Makes a coin image twinkle by pulsing its alpha. Awake dims it to 0.3 and starts a random wait,
 * after which FadeDown brightens and FadeUp dims it, and FadeUp schedules the next FadeDown, so
 * the cycle repeats for as long as the object lives.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GoldCoinAnim : MonoBehaviour
{
    public Image coinImage;

    void Awake()
    {
        // start very transparent 
        Color startColor = coinImage.color;
        startColor.a = 0.3f;
        coinImage.color = startColor;

        // start animation twinkle
        StartCoroutine(RandomWait());
    }

    // wait random time before next twinkle
    private IEnumerator RandomWait()
    {
        // The float overload of Random.Range gives a first delay of 0.25 to 10 seconds, so several
        // coins started together twinkle out of step.
        float rnd = Random.Range(.25f, 10f);
        yield return new WaitForSeconds(rnd);

        StartCoroutine(FadeDown(coinImage, .45f));
    }

    private IEnumerator FadeDown(Image coinImage, float range)
    {
        float fadeRange = .3f;
        // Starting at 0.3 with a limit of 0.45, alpha is set to 0.3 and then 0.4; the next value,
        // 0.5, ends the loop.
        while (fadeRange <= range)
        {
            Color fadeColor = coinImage.color;
            fadeColor.a = fadeRange;
            coinImage.color = fadeColor;

            yield return new WaitForSeconds(.1f);
            fadeRange += .1f;
        }

        StartCoroutine(FadeUp(coinImage, .3f));
    }

    private IEnumerator FadeUp(Image coinImage, float range)
    {
        // Alpha is set to 0.45 and then 0.35; the next value, 0.25, is below the 0.3 limit and
        // ends the loop.
        float fadeRange = .45f;
        // Steps alpha back from 0.45 towards 0.3.
        while (fadeRange >= range)
        {
            Color fadeColor = coinImage.color;
            fadeColor.a = fadeRange;
            coinImage.color = fadeColor;

            yield return new WaitForSeconds(.1f);
            fadeRange -= .1f;
        }

        // Waits 1 to 8 seconds before the next twinkle, then starts the cycle again.
        float rnd = Random.Range(1, 8f);
        yield return new WaitForSeconds(rnd);
        StartCoroutine(FadeDown(coinImage, .45f));
    }
}
