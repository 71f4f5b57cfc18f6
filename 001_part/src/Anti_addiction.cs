/*
 * Decides entry to the Menu scene from AndroidTool's real-name and age replies. Unverified users
 * see notRealNamePanel and adults load Menu. Minors load Menu only when isHoliday and isGameTime
 * both hold, and otherwise see notAdultPanel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class Anti_addiction : MonoBehaviour
{

    public static Anti_addiction Instance;

    public GameObject notRealNamePanel;
    public GameObject notAdultPanel;

    void Start()
    {
        // These are assigned before IsRealName because the reply invokes the delegates directly.
        AndroidTool.single.realName = IsRealNameCallBack;
        AndroidTool.single.notRealName = NotRealName;
        AndroidTool.single.adult = Adult;
        AndroidTool.single.noAdult = NotAdult;

        AndroidTool.single.IsRealName();    // 判断是否实名认证

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void IsRealNameCallBack()
    {
        Debug.Log("实名认证成功");
        // The age check is requested only after a successful real-name reply, so the two checks
        // run in sequence.
        AndroidTool.single.AdultPlayer();   // 判断是否为成年人
       
    }

    private void NotRealName()
    {
        print("未实名认证，游戏将退出");
        notRealNamePanel.SetActive(true);
    }

    public void Adult()
    {
        print("用户为成年人");
        SceneManager.LoadScene("Menu");
    }

    public void NotAdult()
    {
        print("用户为未成年人，检测是否为未成年人游戏时间");
        if (isHoliday() && isGameTime())
        {
            SceneManager.LoadScene("Menu");
        }
        else
        {
            print("非未成年人游玩时间段，游戏将退出");
            notAdultPanel.SetActive(true);
        }

    }

    public void UnityExit()
    {
        print("退出游戏");
        AndroidTool.single.Quit();  // 退出游戏
    }

    public bool isGameTime()
    {
        Debug.Log("当前时间为：" + DateTime.Now.Hour + "h" + DateTime.Now.Minute + "m" + DateTime.Now.Second + "s");
        // Only the hour is compared, so 20:00 to 20:59 local time passes, while 19:59 or 21:00
        // fails.
        if (DateTime.Now.Hour == 20)
        {
            print("未成年人游玩时间段");
            return true;
        }
        else
        {
            print("非未成年人游玩时间段");

            return false;
        }
    }
    public bool isHoliday()
    {
        Debug.Log(DateTime.Now.Day);
        string weekDay = DateTime.Today.DayOfWeek.ToString();
        int month = DateTime.Now.Month;
        int days = DateTime.Now.Day;
        Debug.Log("month:" + month + "days:" + days);
        // Every Friday, Saturday and Sunday counts, whatever the month.
        if (weekDay == "Friday" || weekDay == "Saturday" || weekDay == "Sunday")
        {
            return true;
        }
        else
        {
            // On other days only day 1 of month 1 and days 1 to 8 of month 10 count. Month 10 day
            // 9, or any other month, returns false.
            switch (month)
            {
                case 1:
                    if (days == 1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case 10:
                    if (days >= 1 && days < 9)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }


            }
        }
        return false;
    }
}
