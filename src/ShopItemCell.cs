/*
 * One shop row showing an item's name and next price; the button is enabled only below the max
 * level and when Data.Money covers that price.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemCell : MonoBehaviour
{
    public Text NameText;
    public Text ButtonText;
    public Button Button;

    public ShopData Data;
    private ShopItem item;

    public void Init(ShopItem item)
    {
        this.item = item;
        NameText.text = item.Name;
        ButtonText.text = item.IsLastLevel ? "Max Level" : item.NextPrice.ToString();

        Button.interactable = item.IsLastLevel ? false : Data.Money >= item.NextPrice;
    }

    public void OnPressed()
    {
        // After the increment, Price equals the old NextPrice; for example, Prices 0, 10, 25 at
        // Level 0 charge 10.
        item.Level++;
        Data.Money -= item.Price;
        Init(item);
    }
}
