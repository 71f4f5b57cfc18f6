using UnityEngine;

public class RateUs : MonoBehaviour
{
    public string URLAndoid;
    public string URLIos;
    public void OpenUrl()
    {
    }
}
