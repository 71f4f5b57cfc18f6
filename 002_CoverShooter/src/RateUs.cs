using UnityEngine;

public class RateUs : MonoBehaviour
{
    public string URLAndoid;
    public string URLIos;
    public void OpenUrl()
    {
#if UNITY_IOS
        Application.OpenURL(URLIos);
#else
        Application.OpenURL(URLAndoid);
#endif
    }
}
