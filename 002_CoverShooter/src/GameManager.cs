/*
 * Holds the menu's coins and score, stored in PlayerPrefs under "coins" and "score". Every change
 * writes the store, and UpdateScoreCoin reads it back into the texts. A per-frame countdown,
 * starting at 30 seconds, leads to a coin bonus: at zero it opens GetConObj once, and AddCoins
 * grants 1000 coins and restarts a longer countdown. Start unlocks the map panel once the saved
 * score reaches 300.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; set; }
    public GameObject LockMapPanel;
    public Button lockpannel;
    private LoadScene loadScene;
    public int coins=100;

    public int score;
    public Text scoretext;
    public Text coinstext;
    public Text TimeText;
    float JiTime;
    public GameObject GetConObj;
    int count;
    int AllTime=30;
    int Index = 1;
    public int PersonCount;

    private void Update()
    {
        // JiTime accumulates frame time, and AllTime drops by one for each full second; the
        // fraction past the second is discarded on reset.
        JiTime += Time.deltaTime;
        if (JiTime >= 1)
        {
            JiTime = 0;
            AllTime--;
        }
        if (AllTime <= 0)
        {
            // count stops the panel and the ad call from repeating every frame while AllTime stays
            // at zero; AddCoins resets it.
            count++;
            if (count <= 1)
            {
                GetConObj.SetActive(true);
                AndroidTool.single.Ad2Func();
            }
        }
        else
        {
            TimeText.text = "剩余"+(AllTime / 60)+":"+ AllTime % 60 + "获取金币";
        }

        if (PersonCount >= 1)
        {
            print(PersonCount);
        }
    }


    public void AddCoins()
    {
        Index++;
        count = 0;
        GetConObj.SetActive(false);
        GetCoins(1000);
        // Index is incremented first, so the first claim adds 60 seconds, the next 90, and so on.
        AllTime += (30*Index);
    }

    void Start()
    {

        Instance = this;
        loadScene = FindObjectOfType<LoadScene>();
       
        // GetInt returns 0 for a missing key, so the first run seeds the store with the inspector
        // values (coins 100).
        if (PlayerPrefs.GetInt("first") == 0)
        {
            PlayerPrefs.SetInt("score", score);
            PlayerPrefs.SetInt("coins", coins);
            PlayerPrefs.SetInt("first", 1);
        }
        else
        {
            score = PlayerPrefs.GetInt("score");
            coins = PlayerPrefs.GetInt("coins");
        }
        UpdateScoreCoin();
        

        if (score >= 300)
        {
            LockMapPanel.SetActive(false);
            lockpannel.interactable = true;
        }
        else
        {
            LockMapPanel.SetActive(true);
            lockpannel.interactable = false;

        }

    }
    public void UpdateScoreCoin()
    {
        score = PlayerPrefs.GetInt("score");
        coins = PlayerPrefs.GetInt("coins");
        scoretext.text = score.ToString();
        coinstext.text = coins.ToString();
    }
    public void Buyitems(int price) 
    {
        coins -= price;
        PlayerPrefs.SetInt("coins", coins);
        UpdateScoreCoin();
    }
    public void GetCoins(int amount)
    {
        coins += amount;
        PlayerPrefs.SetInt("coins", coins);
        UpdateScoreCoin();
    }

    public void loadSmalMap(int number)
    {
        PlayerPrefs.SetInt("numberOfEnemies", number);
        loadScene.LoadButton("SWS_IslandDemo");
    }
    public void loadGianMap(int number)
    {
        PlayerPrefs.SetInt("numberOfEnemies", number);
        loadScene.LoadButton("SWS_IslandDemo");
    }


}
