/*
 * Counts down from Minutes:Seconds once per second. Start launches Wait, which after one second
 * calls CountDown, and CountDown calls Start again until the time reaches 0:00. At that point it
 * shows LevelManage's "Time" dialogue. Update redraws the text each frame, padding seconds below
 * 10 with a zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    public Text TimerText;
    public float Minutes;
    public float Seconds;
    public GameObject TimesUpDialog;
    LevelManage lm;
    void OnEnable()
    {
        // WaitForSeconds uses scaled time, so timeScale is reset to 1 here, or the ticks would
        // stall.
        Time.timeScale = 1;
        lm = FindObjectOfType<LevelManage>();
        
    }

    void Start()
    {
       StartCoroutine(Wait());

	}


    // Update is called once per frame
    void Update()
    {
        if (Seconds < 10)
        {

            TimerText.text = Minutes + ":0" + Seconds;

        }

        if (Seconds > 9)
        {

            TimerText.text = Minutes + ":" + Seconds;
        }
    }



    public void CountDown()
    {


        // Example: at 1:00 the minute drops to 0 and seconds reset to 60, then tick to 59, showing
        // 0:59.
        if (Seconds <= 0)
        {

            MinusMinute();
            Seconds = 60;
        }
        if (Minutes >=0)
        {

            MinusSeconds();
        }

        if (Minutes <= 0 && Seconds <= 0)
        {
                lm.RewardedVideoDialogueShow("Time");
        }

        else
        {
            Start();
        }
    }

    IEnumerator delay()
    {

        yield return new WaitForSeconds(2f);
    }
    public void MinusMinute()
    {

        Minutes = Minutes - 1;
    }
    public void MinusSeconds()
    {

        Seconds = Seconds - 1;

    }


    public IEnumerator Wait()
    {

        yield return new WaitForSeconds(1);

            CountDown();

    }



    public void StopTimer()
    {

        // The pending one-second tick is dropped, so the countdown stays at 0:00.
        StopAllCoroutines();
        Seconds  = 0;
        Minutes  = 0;
    }

    public  void revive()
    {
        Start();
    }
}
