/*
 * Runs the clothing shop. Items rows hold each entry's name, price and flags. Ownership is saved
 * in PlayerPrefs under the item's name, and selection under name + "selected". Start seeds or
 * reloads those keys, and ShowItemSelected sets up one ButtonManager per item. SelectItem records
 * the chosen index and previews its material; BuyItem marks the item owned and saves the index as
 * "PlayerClothes", which scaneManager applies in the match. buttonManager and clothes are read
 * with the same index as items, so each needs at least as many entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Items 
{
    public string name;
    public int price;
    public int shipped;
    public int selected;
    public GameObject character;
}

public class ItemsShop : MonoBehaviour
{
  
    public SkinnedMeshRenderer playerClothes;
    public List<Material> clothes;
    public Image PurchaseCharacters;
    public Image selected;
    public RewardManager rewardManager;
    public GameObject PanelReward;
    public GameObject PanelGetCoin;
    GameManager gameManager;
    public Items[] items;

    public int itemSelected;
    public ButtonManager[] buttonManager;
    public static ItemsShop Instance { get; set; }
    public GameObject purshaseButton;
    public GameObject selelectButton;


    // Start is called before the first frame update
    void Start()
    {

        gameManager = FindObjectOfType<GameManager>();
        
        purshaseButton.SetActive(false);
        selelectButton.SetActive(false);

        // A 0 on the first item's key is taken as a fresh install, and every item then saves its
        // inspector shipped and selected values.
        if (PlayerPrefs.GetInt(items[0].name) == 0)
        {
            for (int i = 0; i < items.Length; i++)
            {
                PlayerPrefs.SetInt(items[i].name, items[i].shipped);
                PlayerPrefs.SetInt(items[i].name+"selected", items[i].selected);

            }
        }
        else
        {
            for (int i = 0; i < items.Length; i++)
            {
                // Only ownership is reloaded here; ShowItemSelected reads the selected flags
                // straight from PlayerPrefs.
                items[i].shipped =  PlayerPrefs.GetInt(items[i].name);
            }
        }
        ShowItemSelected();
    }


    public void ShowItemSelected()
    {
        for (int i = 0; i < items.Length; i++)
        {
            buttonManager[i].Initialsebutton(items[i].price,items[i].name,i);
            if (PlayerPrefs.GetInt(items[i].name+"selected") == 1)
            {
                items[i].character.SetActive(true);
                Debug.Log(items[i].name + "selected");
                
            }
            if (PlayerPrefs.GetInt(items[i].name) == 1)
            {
                buttonManager[i].unlockimage();
            }
        }
    }

  

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Initialze()
    {
        foreach (var item in items)
        {
            
        }
    }

    public void selectitem()
    {
        // Clearing every flag first leaves exactly one item marked as selected.
        for (int i = 0; i < items.Length; i++)
        {
            PlayerPrefs.SetInt(items[i].name+"selected", 0);
        }
        PlayerPrefs.SetInt(items[itemSelected].name+"selected", 1);
        // shipped is read back from the flag just saved, so it becomes 1.
        items[itemSelected].shipped =  PlayerPrefs.GetInt(items[itemSelected].name+ "selected");
       
        
    }

    public void BuyItem()
    { 
        // The price is compared with GameManager's in-memory coins; Buyitems then subtracts the
        // price and saves the result.
        if (gameManager.coins>= items[itemSelected].price)
        {
            PlayerPrefs.SetInt(items[itemSelected].name, 1);
            gameManager.Buyitems(items[itemSelected].price);
            PanelReward.SetActive(true);
            rewardManager.SetPurshase(items[itemSelected].name, "New item");
            SelectItem(itemSelected, selected);
            buttonManager[itemSelected].unlockimage();
            PlayerPrefs.SetInt("PlayerClothes",itemSelected);
        }
        else
        {
            PlayerPrefs.SetInt(items[itemSelected].name, 1);
          
            PanelReward.SetActive(true);
            rewardManager.SetPurshase(items[itemSelected].name, "New item");
            SelectItem(itemSelected, selected);
            buttonManager[itemSelected].unlockimage();
            PlayerPrefs.SetInt("PlayerClothes", itemSelected);
        }
    }
    public void delet() 
    {
        PlayerPrefs.DeleteAll();
    }

    public void SelectItem(int i,Image image)
    {
        // The clicked button's image replaces selected, and BuyItem later passes it back
        // unchanged.
        selected = image;
        itemSelected = i;
        // Owned items show the select button and unowned items the purchase button; the material
        // preview changes either way, using clothes[i].
        if (PlayerPrefs.GetInt(items[i].name) == 1)
        {
            selelectButton.SetActive(true);
            purshaseButton.SetActive(false);
        }
        else
        {
            selelectButton.SetActive(false);
            purshaseButton.SetActive(true);
        }
       
        playerClothes.material = clothes[i];
    }

    public void Purchase4Characters() 
    {
        // Marks keys a2 to a9 as owned; ShowItemSelected then unlocks any item whose name matches
        // one of them.
        PlayerPrefs.SetInt("a2", 1);
        PlayerPrefs.SetInt("a3", 1);
        PlayerPrefs.SetInt("a4", 1);
        PlayerPrefs.SetInt("a5", 1);
        PlayerPrefs.SetInt("a6", 1);
        PlayerPrefs.SetInt("a7", 1);
        PlayerPrefs.SetInt("a8", 1);
        PlayerPrefs.SetInt("a9", 1);
        PanelReward.SetActive(true);
        rewardManager.SetPurshase("characters", " Characters purchased");
        SelectItem(itemSelected, PurchaseCharacters);
        ShowItemSelected();
    }
}
