/*
 * Runs the level-select screen. The "UnlockLevels" PlayerPrefs count holds how many levels are
 * open, and each level's child at index 2 acts as its lock, active meaning locked. Start hides the
 * locks of open levels. OnLevelSelect highlights a clicked open level and calls onnext, which
 * saves "LevelNo" and sets obj2 so Update fills the loading bar and then loads the Gameplay scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelSelection : MonoBehaviour
{
	public static LevelSelection ls = null;
	public Button levelunlockButton;
	/// <summary>
	/// Holds the 1-based number of the last chosen level, or 0 until one is picked; onnext does
	/// nothing while it is 0.
	/// </summary>
	private int lastno;
    public GameObject[] locks;
    public GameObject[] Level;
	public GameObject Loading;
	public  Image LoadingLine;
    public GameObject Back;
    public GameObject Next;
	public static  int level_no;
	public AudioClip butsound;
	public GameObject[] HandAnim;
	Sprite NormalImg;
	public GameObject NoVideoDialouges;
    public static bool obj2= false;

	private void Awake( )
	{
		ls = this;
	}
	// Use this for initialization
	void Start () {
		
		

      Invoke("handActive", 1);
        obj2 = false;
        if (PlayerPrefs.GetInt("UnlockLevels") == 10)
		{
			levelunlockButton.gameObject.SetActive(false);
		}

		lastno = 0;
        int UnlockLevels = PlayerPrefs.GetInt("UnlockLevels");
        // A stored count of 0, as on first run, is raised to 1 so the first level is always open.
        if (UnlockLevels == 0)
        {
			
            UnlockLevels = 1;
           
            PlayerPrefs.SetInt("UnlockLevels", 1);
            
        }
        // Example: a count of 3 hides the locks on Level[0] to Level[2], then shows the first
        // child of Level[3]'s lock; Level needs at least 10 entries.
        for (int i = 0; i < UnlockLevels; i++)
        {
            Level[i].transform.GetChild(2).gameObject.SetActive(false);
		
        }

        if (UnlockLevels < 10)
        {
            
            Level[UnlockLevels].transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);
        }
		
	}
	public void unLockNectLevel()
    {

        int UnlockLevels = PlayerPrefs.GetInt("UnlockLevels");
        
            // At 10 every level is open and nothing changes; otherwise the next lock is hidden and
            // the new count saved before the level after it is marked.
            if (UnlockLevels < 10)
            {
               
                Level[UnlockLevels].transform.GetChild(2).gameObject.SetActive(false);
                UnlockLevels++;
                PlayerPrefs.SetInt("UnlockLevels", UnlockLevels);

                if (UnlockLevels < 10)
                {
                    Level[UnlockLevels].transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);
                }
               

            }
        
    }
	public void ok()
    {
		NoVideoDialouges.SetActive(false);
    }
	public void UnlockLevels()
    {
        int UnlockLevels = PlayerPrefs.GetInt("UnlockLevels");
        for (int i = 0; i < UnlockLevels; i++)
        {
            Level[i].transform.GetChild(2).gameObject.SetActive(false);

        }
    }

    void handActive()
    {
		HandAnim[0].SetActive(true);
		HandAnim[1].SetActive(true);
		Invoke("handHide", 5);
	}
	void handHide()
	{
		HandAnim[0].SetActive(false);
		HandAnim[1].SetActive(false);
	}



	void Update()
    {

       
		if (obj2 == true)
		{
			// At 0.005 per frame the bar fills in 200 frames; clearing obj2 afterward starts the
			// scene load once.
			LoadingLine.fillAmount += 0.005f;
			if (LoadingLine.fillAmount == 1)
			{
				SceneManager.LoadSceneAsync("Gameplay");
				obj2 = false;
			}
		}

    }
    public void OnLevelSelect(int no)
    {
		if (Level[no - 1].transform.GetChild(2).gameObject.activeInHierarchy == false)
		{
			Camera.main.GetComponent<AudioSource>().PlayOneShot(butsound);
			// Decrementing turns the previous 1-based number into the index whose highlight is
			// reset; with no earlier pick, Level[0] is reset.
			if (lastno != 0)
			{
				lastno--;
			}
			Level[lastno].gameObject.GetComponent<Image>().color = Color.white;
			Level[no - 1].gameObject.GetComponent<Image>().color = Color.gray;
			
			lastno = no ;
           onnext();
		}
    }
    public void onnext()
    {
        if(lastno != 0)
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(butsound);
            Loading.SetActive(true);
            PlayerPrefs.SetInt("LevelNo", lastno);
            obj2 = true;
        }
    }
    public void onBack()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(butsound);
        Invoke("BackDelay", 1);

    }
    void BackDelay()
    {

        SceneManager.LoadScene("Color_Selection");
    }
	public void sounds()
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot(butsound);
	}
    }
