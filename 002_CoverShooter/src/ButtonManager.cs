/*
 * Drives one shop button. ItemsShop calls Initialsebutton with the item's price, name and index,
 * and a click sends that index back through SelectItem. Once the item is owned, unlockimage hides
 * the lock overlay and the price.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour
{
    public GameObject Look;
    public Sprite rawimage;

    public ItemsShop shop;
    public string name;
    public Text price;
    public GameObject selectitem;
    public Image image;
    /// <summary>
    /// This is an index into ItemsShop.items, and it stays 0 until Initialsebutton runs.
    /// </summary>
    public int position = 0;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }     

    public void ButtonSelected()
    { 
        shop.SelectItem(position, image); 
    }

    public void Initialsebutton(int thisprice, string thisname, int thisposition)
    {
        position = thisposition;
        price.text = thisprice.ToString();
        name = thisname;
    }

    public void setcolor()
    {
    }
    public void unlockimage()
    {
        Look.SetActive(false);
        price.gameObject.SetActive(false);
    }
}
