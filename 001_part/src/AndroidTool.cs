/*
 * Bridges Unity to the current Android activity by a scene-persistent singleton that calls
 * activity methods by name and turns string replies into C# delegate calls. Real-name and adult
 * replies pick one of four public delegates, which callers must assign before asking. Video ads
 * use a table keyed by AndroidToolEnum value: CallAdEvent stores a callback and sends the type as
 * text, and AdSuccessCallBack parses the reply back to that key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 获取SDK方法并且回调
/// </summary>
public class AndroidTool : MonoBehaviour
{
    public AdCallBack realName; //实名认证
    public AdCallBack notRealName; //是否实名认证
    public AdCallBack adult; //是否成年人
    public AdCallBack noAdult; //是否成年人
    private static AndroidTool _single;
    public static AndroidTool single
    {
        get
        {
            // AddComponent runs Awake at once, so jo is ready before the instance is returned.
            // DontDestroyOnLoad keeps the object, named objName, and its callbacks across scene
            // loads.
            if (_single == null)
            {
                GameObject game = new GameObject(objName);
                _single = game.AddComponent<AndroidTool>();
                DontDestroyOnLoad(game);
            }
            return _single;
        }
    }

    #region 方法

    //判断实名认证
    public void IsRealName()
    {
        Debug.Log("检测实名认证");
        jo.Call(isRealNameStr);
    }
    //实名认证回调
    public void IsRealNameSuccess(string isRealName = "")
    {
        // An empty or missing argument counts as verified and calls realName, and any non-empty
        // text calls notRealName. A delegate left unassigned throws when invoked.
        if (string.IsNullOrEmpty(isRealName))
            realName();
        else
            notRealName();
    }
    //判断是否为成人
    public void AdultPlayer()
    {
        jo.Call(isAdult);
    }
    //成人回调
    public void AdultCallBack(string isAdult = "")
    {
        // Same rule as IsRealNameSuccess: empty text calls adult, anything else calls noAdult.
        if (string.IsNullOrEmpty(isAdult))
            adult();
        else
            noAdult();
    }
    #endregion

    #region 策划广告
    private string evaluating = "EVALUATING";
    private string str233 = "STR233";
    private static string objName = "AndroidObj";
    private static string isRealNameStr = "IsRealName";
    private static string isAdult = "IsAdult";
    private static string gameVideo1 = "GameVideo1";
    private static string chaPing = "ChaPing";
    private AndroidJavaClass jc;
    private AndroidJavaObject jo;
    private Dictionary<int, Delegate> actions;
    private int index = 0;

    //回调委托
    public delegate void AdCallBack();
    private void Awake()
    {
        actions = new Dictionary<int, Delegate>();
        // Seeds a null slot for every enum value so later indexing finds the key. An integer
        // outside the enum still throws on lookup.
        foreach (int type in Enum.GetValues(typeof(AndroidToolEnum)))
        {
            actions.Add(type, null);
        }

        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    /// <summary>
    /// 进行类型和回调注册
    /// </summary>
    /// <param name="type">广告枚举</param>
    /// <param name="callBack">广告回调</param>
    public void CallAdEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Assignment replaces any earlier callback for this type, so each slot holds one delegate.
        actions[(int)type] = callBack;
        Ad1Func(type);
    }
    /// <summary>
    /// 看视频
    /// </summary>
    /// <param name="i"></param>
    private void Ad1Func(AndroidToolEnum i = AndroidToolEnum.None)
    {
      //提交类型和回调
        int type = (int)i;
        Debug.Log(string.Format("视频广告{0}", i));
        // The type is sent as its integer text, for example value 3 as "3", which
        // AdSuccessCallBack parses back to key 3.
        jo.Call(gameVideo1, type.ToString());
    }
    /// <summary>
    /// 插屏广告
    /// </summary>
    public void Ad2Func()
    {
        Debug.Log("插屏广告");
        jo.Call(chaPing);

    }
    /// <summary>
    /// 好评
    /// </summary>
    public void AddCount()
    {

    }
    /// <summary>
    /// 客服
    /// </summary>
    public void KeFu()
    {
        Debug.Log("Kefu");
        jo.Call("KeFu");

    }
    /// <summary>
    /// 更多好玩的游戏
    /// </summary>
    public void MoreGame()
    {
        Debug.Log("MoreGame");
        jo.Call("MoreGame");
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    public void Quit()
    {
        Debug.Log("Quit");
        jo.Call("QuitGame");
    }
    public void Hide()
    {
        Debug.Log("Hide");
        jo.Call("Hide");
    }
    public void Ad3Func()
    {
        Debug.Log("ChaPing2");
        jo.Call("ChaPing2");
    }
    /// <summary>
    /// 进行广告回调
    /// </summary>
    private void AdSuccessCallBack(string iStr = "0")
    {
        // Non-numeric text throws FormatException, and the default "0" selects key 0.
        int i = int.Parse(iStr);

        if (actions[i] == null)
        {
            throw new Exception(string.Format("此委托没有数据{0}", (AndroidToolEnum)i));
        }

        var func = (AdCallBack)actions[i];
        func();
    }
    /// <summary>
    /// 移除需要回调的委托
    /// </summary>
    public void RemoveEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // When callBack was the only delegate, Remove leaves the slot null, so a later reply for
        // this type reaches the exception above.
        actions[(int)type] = Delegate.Remove(actions[(int)type], callBack);
    }
    #endregion
}
