/*
 * Runs the main menu. Its buttons toggle panels, play a click sound and open external pages.
 * onPlay sets the static obj flag so Update fills the loading bar and then loads the
 * Color_Selection scene. Start hides the rate button when SDKManager's contact flag is off and
 * requests a banner ad. The Escape key hands quitting to SDKManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MainMenuScript : MonoBehaviour
{
    public GameObject Rate_us;

    public GameObject PrivacyDialogue;
    public GameObject Load_Image;
    public Image LoadingLine;
    public GameObject Exit;
    public GameObject ExitNo;
    public GameObject ExitYes;
    public GameObject Rateus;
    public GameObject Moreapp;
    public GameObject PlayAnim;
    public AudioClip buttonsound;
    public GameObject MainCam;
    public AudioClip Pausesound;
    public static bool obj = false;
    SoundManager sM;
    public GameObject HintPanel;
    public GameObject BackgroundImage;
    public GameObject panel;
    public GameObject Contact;
    public GameObject back;
    public GameObject back_1;
    public GameObject back_2;
    public GameObject button_1;
    public GameObject button_2;



    void Start()
    {
        obj = false;
        
        sM = FindObjectOfType<SoundManager>();

       

        // The stored privacy choice is read here only for the log line; AgreeButton writes 1 under
        // the same key and hides the dialogue.
        int a = PlayerPrefs.GetInt("PrivacyCheck");

        print("PrivacyDialogueCheck " + a);
        if(!SDKManager.GetInstance().contact)
        {
            Rateus.SetActive(false);
        }

		 SDKManager.GetInstance().RequestAd(AdType.ShowBanner);

    }
    void AnimWait()
    {
        panel.SetActive(false);
        BackgroundImage.SetActive(true);
    }




    void Update()
    {


        if (Input.GetKeyDown(KeyCode.Escape))

        {
			SDKManager.GetInstance().Quit_Unity();
        }
        if (obj == true)
        {
            // At 0.01 per frame the bar fills in 100 frames; clearing obj afterward keeps the
            // scene load from being requested again.
            LoadingLine.fillAmount += 0.01f;
            if (LoadingLine.fillAmount == 1)
            {
                SceneManager.LoadSceneAsync("Color_Selection");
                obj = false;
            }
        }

    }

    /// <summary>
    /// ShowBack_1 and ShowBack_2 each swap the shared back panel for one of two sub-panels; Close
    /// hides only back_1.
    /// </summary>
    public void ShowBack_1()
    {
        back_1.SetActive(true);
        back.SetActive(false);
    }
    public void ShowBack_2()
    {
        back_2.SetActive(true);
        back.SetActive(false);

    }
    public void Close()
    {

        back_1.SetActive(false);
    }
    public void CloceContact()
    {
        Contact.SetActive(false);
    }
    public void ShowContact()
    {
        Contact.SetActive(true);
    }

    public void AgreeButton()
    {
        PlayerPrefs.SetInt("PrivacyCheck", 1);
        PrivacyDialogue.SetActive(false);
    }
    public void PolicyButton()
    {
        Application.OpenURL("https://sites.google.com/view/exampledeveloper/home");
    }
    public void onPlay()
    {

       
        Load_Image.SetActive(true);
        obj = true;

        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonsound);
    }


    public void CloseHintPanel()
    {
        HintPanel.SetActive(false);
    }

    public void onExit()
    {

        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonsound);

		SDKManager.GetInstance().Quit_Unity();

	}

	void ExitDelay()
    {
    }
    /// <summary>
    /// Shows HintPanel after the click sound.
    /// </summary>
    public void onRateus()
    {

        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonsound);

        
        HintPanel.SetActive(true);
     
    }
    public void onMoreApp()
    {

        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonsound);

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
    }

    public void No()
    {

        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonsound);

        // Rate_us is hidden one second after the click sound starts, in NoDelay.
        Invoke("NoDelay", 1);
    }
    void NoDelay()
    {

        Rate_us.SetActive(false);
    }
    public void Yes()
    {

        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonsound);

        // YesDelay quits the application one second after the click sound starts.
        Invoke("YesDelay", 1);
    }
    void YesDelay()
    {

        Application.Quit();
    }
}
