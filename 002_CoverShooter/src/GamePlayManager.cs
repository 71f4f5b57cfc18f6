/*
 * Tracks one match. The enemy count read from "numberOfEnemies" drops on each death, and at zero
 * GameIsFinish shows the win panel, swaps to the finish panel two seconds later and banks the
 * match earnings. addKilled also counts player kills and pauses the game until Close is called.
 * Gun locks saved as 1 start hidden, and LockGun unlocks one when AndroidTool's ad event calls
 * LockGunBack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using CoverShooter;
using UnityEngine.SceneManagement;

public class GamePlayManager : MonoBehaviour
{
    public GameObject input;
    int numberOfEnemies;
    int numberOfEnemiesMax;
    public bool isFineshed;
    public GameObject finishPanel;
    public GameObject WinPanel;
    public int Killed;
    public Text enemiesAlive, enemiesMax, Killed1,playerKilled;
    public int coins,score;
    public GameObject ZZZ;
    public Text coinstext, scoretext;
    public scaneManager _scaneManager;
    public List<GameObject> Locks;
    int gunId;
    bool paid;
    // Start is called before the first frame update
    void Start()
    {
        numberOfEnemies = PlayerPrefs.GetInt("numberOfEnemies");
        numberOfEnemiesMax = PlayerPrefs.GetInt("numberOfEnemies");
        enemiesAlive.text = numberOfEnemies.ToString();
        enemiesMax.text = numberOfEnemiesMax.ToString();
        // Reads keys "0" through "3", so Locks needs at least four entries.
        for(int i = 0; i <= 3; i ++)
        {
            if(PlayerPrefs.GetInt(i.ToString()) == 1)
            {
                Locks[i].SetActive(false);
            }
        }
    }
    public void showad2()
    {
    }
    public void showad3()
    {
        AndroidTool.single.Ad2Func();
    }
    public void addKilled()
    {
        Killed++;
        numberOfEnemies--;
        Killed1.text=Killed.ToString();
        playerKilled.text = Killed.ToString();
        enemiesAlive.text = numberOfEnemies.ToString();
        GameIsFinish();
        ZZZ.SetActive(true);
        // timeScale 0 freezes scaled time. WaitWin uses scaled WaitForSeconds, so a win on this
        // kill swaps panels only after Close restores timeScale.
        Time.timeScale = 0;
    }
    public void Close()
    {
        Time.timeScale = 1;
        ZZZ.SetActive(false);
    }

    public void EnemiesDeath()
    {
        numberOfEnemies--;
        enemiesAlive.text = numberOfEnemies.ToString();
        GameIsFinish();
    }
    public void GameIsFinish()
    {
        Debug.Log("GameIsFinish");
        if (numberOfEnemies <= 0)
        {
            // The coroutine keeps running after this return and replaces the win panel with the
            // finish panel two seconds later.
            StartCoroutine(WaitWin(2));
            input.SetActive(false);
            WinPanel.SetActive(true);
            GetCoins();
            isFineshed = true;
            
            return;
        }

        // This branch runs when enemies remain but isFineshed is already true, which happens after
        // a win or when the public field is set from outside.
        if (isFineshed)
        {
            input.SetActive(false);
            finishPanel.SetActive(true);
           
            AndroidTool.single.Ad3Func();
            GetCoins();

        }
    }

    IEnumerator WaitWin(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        finishPanel.SetActive(true);
        WinPanel.SetActive(false);
        Debug.Log("damage safe zone");
    }

    /// <summary>
    /// Adds this match's earnings to the saved totals, once a match. Example: 3 kills shows 30 coins
    /// and 300 score, then adds them to the stored values.
    /// </summary>
    public void GetCoins()
    {
        // paid makes sure that repeat calls from either branch bank the earnings only once.
        if (paid)
            return;
        paid = true;
        int savedScore= PlayerPrefs.GetInt("score");
        int savedCoins= PlayerPrefs.GetInt("coins");
       

        coins = Killed*10;
        score = Killed*100;

      
       
        coinstext.text = coins.ToString();
        scoretext.text = score.ToString();
        coins += savedCoins;
        score += savedScore;
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.SetInt("score", score);


    }

    public void LockGun(int id)
    {
       gunId = id;
        AndroidTool.single.CallAdEvent(AndroidToolEnum.unityAdsMod,LockGunBack);  //激励视频
    }

    private void LockGunBack()
    {
        // Gun ids start at 1: id 2 hides Locks[1] and saves key "1", which Start reads back on the
        // next load.
        Locks[gunId-1].SetActive(false);
        PlayerPrefs.SetInt((gunId-1).ToString(), 1);
        _scaneManager.LockGun.SetActive(false);
    }

    public void Close_()
    {
        _scaneManager.LockGun.SetActive(false);
    }
}
