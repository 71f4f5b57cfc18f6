/*
 * Hides every item's character object in the match scene, then re-enables those whose name +
 * "selected" key is 1, matching the shop's choice.
 */
using UnityEngine;

public class iItemsManager : MonoBehaviour
{
    public Items[] items;

    void Start()
    {

        for ( int i = 0; i < items.Length; i++)
        {
            Debug.Log(items[i].name);
            items[i].character.SetActive(false);

           if (PlayerPrefs.GetInt(items[i].name + "selected") == 1)
            {
                items[i].character.SetActive(true);
                Debug.Log(items[i].name + "selected");

            }
           
        }
    }
    void Update()
    {
        
    }
}
