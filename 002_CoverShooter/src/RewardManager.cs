using UnityEngine;
using UnityEngine.UI;
public  class RewardManager : MonoBehaviour
{ 
    public Image image;
    public Text text;
  
    public void SetPurshase( string purshaseimage,string purshasetext)
    {
        

        // Looks the sprite up by name under Resources/Sprites; a missing asset leaves image.sprite
        // null.
        Sprite sprites = Resources.Load<Sprite>("Sprites/"+ purshaseimage);
        image.sprite = sprites;

        text.text = purshasetext;
        Debug.Log(purshasetext);
    }
}
