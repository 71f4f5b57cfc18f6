/*
 * Keeps a countdown for a timed reward. The start time is saved under "time" as text in ticks, and
 * each frame the label shows spongtime minus the seconds elapsed since then, as
 * hours:minutes:seconds. ResetReward saves the current time, grants 1000 coins through GameManager
 * and reloads the stored values. The remaining public methods pass straight through to
 * AndroidTool.
 */
using UnityEngine;
using UnityEngine.UI;

public class RManager : MonoBehaviour
{

    public int characterselected;
    ulong lasttime;
    ulong timesaved;
    public Button spong;
    public Text timespong;
    public float spongtime;
   
    public RewardManager rewardManager;
    public GameManager gameManager;
    void Start()
    {
        
        if (!PlayerPrefs.HasKey("chacater"))
        {
            PlayerPrefs.SetInt("chacater", 0);
            timesaved = (ulong)System.DateTime.Now.Ticks;
            PlayerPrefs.SetString("time", timesaved.ToString());
        }
         lasttime = ulong.Parse(PlayerPrefs.GetString("time"));
         characterselected = PlayerPrefs.GetInt("chacater");
        }

    // Update is called once per frame
    void Update()
    { 
        // A tick is 100 nanoseconds, so dividing by 10000 and then by 1000 gives whole seconds.
        float elapsed = (ulong)(System.DateTime.Now.Ticks - (long)lasttime) / 10000 / 1000;
        // Example: spongtime 3600 with 100 s elapsed gives 3500, shown as 00:58:20. Once elapsed
        // passes spongtime, the value turns negative.
        float remaining = ((int)elapsed - spongtime) * -1;
        float minutes = (int)remaining / 60;
        float hours = (int)remaining / 60 / 60;
        timespong.text = (hours % 60).ToString("00") + ":" + (minutes % 60).ToString("00") + ":" + (remaining % 60).ToString("00");
              
    }
    public void ResetReward()
    {
        PlayerPrefs.SetInt("chacater", 0);
        timesaved = (ulong)System.DateTime.Now.Ticks;
        PlayerPrefs.SetString("time", timesaved.ToString());
        AddCoin();
        lasttime = ulong.Parse(PlayerPrefs.GetString("time"));
        characterselected = PlayerPrefs.GetInt("chacater");
    }
  
    void AddCoin()
    {
        AndroidTool.single.Ad2Func();
        gameManager.GetCoins(1000);
    }
    public void zzzz()
    {
        AndroidTool.single.Ad2Func();
    }
    public void KeFu()
    {
        AndroidTool.single.KeFu();
    }
    public void MoreGame()
    {
        AndroidTool.single.MoreGame();
    }
    public void Hide()
    {
        AndroidTool.single.Hide();
    }
}
