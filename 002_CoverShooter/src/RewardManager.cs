/*
 * Fills the reward popup by loading a sprite by name from Resources/Sprites and setting the
 * caption text.
 */
using UnityEngine;
using UnityEngine.UI;
public  class RewardManager : MonoBehaviour
{ 
    public Image image;
    public Text text;
  
    public void SetPurshase( string purshaseimage,string purshasetext)
    {
        

        image.sprite = Resources.Load<Sprite>("Sprites/"+ purshaseimage);

        text.text = purshasetext;
        Debug.Log(purshasetext);
    }
}
