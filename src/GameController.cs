/*
 * Drives the in-game UI. It shows and hides the win, lose and pause texts and buttons, and it
 * freezes or resumes play through Time.timeScale. It also relays fire, reload and full-health
 * requests to other objects by BroadcastMessage. Fire is held rather than clicked: ClickDown and
 * ClickUp set a flag that Update turns into Fire broadcasts. Interstitial ads from the ShowAd
 * component on the same object appear when pausing, losing or leaving for the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public Text youWinText;
    public Text pauseText;
    public Text youLoseText;
    public Texture[] textures;

    public GameObject ReplayButton;
    public GameObject MenuButton;
    public GameObject BackButton;
    public GameObject PauseButton;
    public GameObject target;

    private ShowAd AdHelper;

    public GameObject PanelPause;

    private bool isFire = false;

    void Awake()
    {
        AdHelper = GetComponent<ShowAd>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       

        // While the fire button is held, target and all its children get a Fire message every
        // frame, and DontRequireReceiver lets objects without a Fire method ignore it.
        if (isFire)
        {
            FireBtn();

        }
    }

    private void FireBtn()
    {
        target.BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
    }

    public void ClickUp()
    {
        isFire = false;
    }
    public void ClickDown()
    {
        isFire = true;
    }
    public void Reload()
    {
        target.BroadcastMessage("Reload", SendMessageOptions.DontRequireReceiver);
    }

    public void ShowRVideo()
    {
        bool adShown = AdHelper.PlayUnityVideoAd();
        Debug.Log("RewardedVideo is show:" + adShown);

        if (adShown)
        {
            // A shown rewarded ad first toggles the pause state, then restores the player's health
            // through a FullHP message to the object tagged Player.
            Pause();
            GameObject.FindGameObjectWithTag("Player").BroadcastMessage("FullHP");


        }
    }

    public void Finish()
    {
        youWinText.enabled = true;
        ReplayButton.SetActive(true);
        MenuButton.SetActive(true);
        Time.timeScale = 0;
    }

    public void Pause()
    {
        // The branch is chosen by the current time scale: a frozen game resumes and hides the
        // pause panel and its buttons, while a running game freezes, shows them and requests an
        // interstitial ad.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            PanelPause.SetActive(false);
            pauseText.enabled = false;
            ReplayButton.SetActive(false);
            MenuButton.SetActive(false);
            BackButton.SetActive(false);
            PauseButton.SetActive(true);
        }
        else
        {
            Time.timeScale = 0;
            PanelPause.SetActive(true);
            pauseText.enabled = true;
            ReplayButton.SetActive(true);
            MenuButton.SetActive(true);
            BackButton.SetActive(true);
            PauseButton.SetActive(false);
            AdHelper.ShowUnityInterstitial();
        }


    }

    public void Lose()
    {
        PanelPause.SetActive(true);
        youLoseText.enabled = true;
        ReplayButton.SetActive(true);
        MenuButton.SetActive(true);
        Time.timeScale = 0;
        AdHelper.ShowUnityInterstitial();


    }

    public void Menu()
    {
        Time.timeScale = 1;
        Application.LoadLevel("Menu");
        AdHelper.ShowUnityInterstitial();



    }

    public void Replay()
    {
        // Time.timeScale is global and carries over into the loaded scene, so it is reset to 1
        // here after Finish, Lose or Pause froze it.
        Time.timeScale = 1;
        Application.LoadLevel("Game");
    }
}
