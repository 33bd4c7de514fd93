using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// user interface initializer
/// controls over iTween animation
/// controls over AdsInitialize class
/// </summary>
public class GameManager : MonoBehaviour
{

    // global variables
    [Header("UI")]
    public GameObject panelMenu;
    public GameObject panelLoad;
    public GameObject panelPresent;
    public GameObject buttonRate;
    public GameObject buttonVK;
    public GameObject buttonHelp;
    public GameObject buttonPresent;
    public GameObject button60S;
    public GameObject buttonRTSM;
    public Text loadingText;
    public Text textEnglish;
    public Text textRus;

    [Header("UI InputField")]
    public InputField inputName;

    [Header("Loading start value")]
    public int loadingMaxValue;
    public int valuePerSecond;

    [Header("Ads Initialiaation Timer")]
    [SerializeField]
    private float appodealTimer;
    private float value;
    private int loadingValue;
    private int levelChosen;
    private AudioSource aSource;
    // start application
    void Start()
    {
        // Analytics Event
        Analytics.instance.LogEvent("StarApp", "App is started");
        // Variables Initialization
        value = 0;
        loadingValue = 0;
        // Integer Range excludes the upper bound, so levelChosen is 0 to 3.
        levelChosen = Random.Range(0, 4);
        aSource = Camera.main.GetComponent<AudioSource>();

        // Show Banner
        AdsInitialize.instance.ShowBanner();
        StartAnimations();
    }

    /// <summary>
    /// Event for Button Quit
    /// </summary>
    public void ButtonQuit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Event for Present
    /// </summary>
    public void ButtonPresent()
    {
        panelPresent.SetActive(true);
    }

    public void ButtonAnswerPresent(bool answer)
    {
        // presentActivation is stored as 1 for yes and 0 for no, and kept across sessions by
        // PlayerPrefs.
        if (answer)
            PlayerPrefs.SetInt("presentActivation", 1);
        else
            PlayerPrefs.SetInt("presentActivation", 0);
        panelPresent.SetActive(false);
    }

    // choose about English language
    public void ButtonEnglish()
    {
        textEnglish.gameObject.SetActive(true);
        textRus.gameObject.SetActive(false);
    }
    // choose about Rus translate
    public void ButtonRus()
    {
        textEnglish.gameObject.SetActive(false);
        textRus.gameObject.SetActive(true);
    }

    /// <summary>
    /// StartGame
    /// </summary>
    public void ButtonPush()
    {
        // The menu is hidden and the load panel shown first. StartGame then shows the ad and
        // begins loading scene 1 while ShowLoading fills the panel text.
        panelMenu.SetActive(false);
        panelLoad.SetActive(true);
        StartGame();
        StartCoroutine(ShowLoading());
    }
    /// <summary>
    /// HelpUs Button
    /// </summary>
    public void ButtonHelp()
    {
        // Analytics Event
        Analytics.instance.LogEvent("ShowAds","HelpUs");
        // Show Ads
        AdsInitialize.instance.Show();
    }
    /// <summary>
    /// Rate Button
    /// </summary>
    public void ButtonRate()
    {
        // Analytics Event
        Analytics.instance.LogEvent("Rate", "FromMenu");
        // Open Market
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
    /// <summary>
    /// Social Button
    /// </summary>
    public void ButtonVK()
    {
        // Analytics Event
        Analytics.instance.LogEvent("Social","VK");
        // Open URL
        Application.OpenURL("https://vk.com/club000000000");
    }
    /// <summary>
    /// GameOnPlay Event Button
    /// </summary>
    /// <param name="bundleId">Game package</param>
    public void ButtonGameOnPlay(string bundleId)
    {
        // Analytics Event
        Analytics.instance.LogEvent("MoreGames", bundleId);
        // Open Market
        Application.OpenURL("market://details?id=" + bundleId);
    }

    /// <summary>
    /// Debug
    /// </summary>
    public void ButtonInputOK()
    {
        //Analytics Event
        Analytics.instance.LogEvent("PlayerName",inputName.text);
        Debug.Log(inputName.text);
    }
    /// <summary>
    /// Simply Shows Text in UI "Fake Loading" 
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowLoading()
    {
        // Steps are 7 to 11 because integer Range excludes the upper bound. Text switches to
        // "Starting...!" once the value passes 90.
        if (loadingValue <= 90)
        {
            loadingValue += Random.Range(7, 12);
            loadingText.text = "Loading... " + loadingValue + "%";
        }
        else
        {
            loadingText.text = "Starting...!";
        }
        // Integer Range gives a wait of 1 or 2 seconds.
        yield return new WaitForSeconds(Random.Range(1, 3));
        // This restarts itself with no exit condition, so it runs until this component's
        // coroutines are stopped, for example by the scene change.
        StartCoroutine(ShowLoading());
    }

    /// <summary>
    /// to load the game with showing ads, only once in the beginning
    /// </summary>
    IEnumerator Loading()
    {
        //Analytics Event
        Analytics.instance.LogEvent("LoadingStart", "Start of process of loading");
        // Fake Loading
        while (value <= loadingMaxValue)
        {
            // Each pass waits one second. With a max of 100 and 25 per second, the ad and scene
            // load fire on the fourth pass.
            value += valuePerSecond;
            //панчим Текст
            loadingText.gameObject.PunchScale(new Vector3(0.3f, 0.3f, 0), 1, 0);
            if (value >= loadingMaxValue)
            {
                // Hide Banner
                AdsInitialize.instance.HideBanner();
                //Analytics Event
                Analytics.instance.LogEvent("ShowAds", "Showing ads to user");
                // Show Ads
                AdsInitialize.instance.Show();
                // Loading Level
                SceneManager.LoadScene(1);
            }

            yield return new WaitForSeconds(1);
        }
    }   
    /// <summary>
    /// starts iTween animations
    /// after complete cycle invokes itslef again
    /// </summary>
    void StartAnimations()
    {
        // These are three independent endless loops that repeat every 3, 4 and 1 seconds.
        StartCoroutine(AnimationButtons());
        StartCoroutine(AnimationPresent());
        StartCoroutine(AnimationShake());
    }

    IEnumerator AnimationShake()
    {
        //Шейкаем кнопки)
        iTween.RotateBy(button60S.gameObject, iTween.Hash("amount", new Vector3(0, 0, 1), "easetype", iTween.EaseType.easeInOutBack, "speed", 50));
        iTween.RotateBy(buttonRTSM.gameObject, iTween.Hash("amount", new Vector3(0, 0, 1), "easetype", iTween.EaseType.easeInOutBack, "speed", 50));
        // One whole turn, so the buttons end upright. A new rotation is started every second,
        // whether or not the last one has finished.
        yield return new WaitForSeconds(1);
        StartCoroutine(AnimationShake());
    }

    IEnumerator AnimationPresent()
    {
        //Шейкаем кнопку подарков
        iTween.ShakeRotation(buttonPresent, new Vector3(30, 30, 0), 2.0f);
        // The shake lasts 2 seconds and the wait is 4, which leaves about 2 seconds of rest
        // between shakes.
        yield return new WaitForSeconds(4);
        StartCoroutine(AnimationPresent());
    }

    IEnumerator AnimationButtons()
    {
        //Мигаем кнопочками)
        buttonRate.gameObject.PunchScale(new Vector3(0.3f, 0.3f, 0f), 1, 0);
        buttonVK.gameObject.PunchScale(new Vector3(0.3f, 0.3f, 0f), 1, 1);
        buttonHelp.gameObject.PunchScale(new Vector3(0.3f, 0.3f, 0f), 1, 2);
        yield return new WaitForSeconds(3);
        StartCoroutine(AnimationButtons());
    }
    /// <summary>
    /// The banner is hidden before the full-screen ad is shown. LoadSceneAsync leaves this scene
    /// running until build index 1 is ready.
    /// </summary>
    private void StartGame()
    {
        // Hide Banner
        AdsInitialize.instance.HideBanner();
        // Ключ Analytics
        Analytics.instance.LogEvent("ShowAds", "Showing ads to user");
        // Show Ads
        AdsInitialize.instance.Show();
        //scene with Loading
        SceneManager.LoadSceneAsync(1);
    }
}
