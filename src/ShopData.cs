/*
 * Asset holding the money and the shop's item catalogue; GetShopItem narrows the items by type and
 * by name, skipping any filter left empty, and returns a random match.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu]
public class ShopData : ScriptableSingleton<ShopData>
{
    public int Money;
    public int InitialMoney;
    public List<ShopItem> ShopItems;
    public TextAsset ShopItemFile;

    public ShopItem GetShopItem(string name = "",string type = "")
    {
        var itemsToTest = ShopItems;

        if (type != string.Empty)
        {
            itemsToTest = itemsToTest.Where(x => x.Type == type).ToList();
        }
        if (name != string.Empty)
        {
            itemsToTest = itemsToTest.Where(x => x.Name == name).ToList();
        }

        // Random.Range with ints excludes the upper bound, so every index from 0 to Count - 1 can
        // be picked.
        return itemsToTest[Random.Range(0, itemsToTest.Count)];
    }
}
