/*
 * Shop screen: Start spawns one ShopItemCell for each item of the chosen Type, or for every item
 * when Type is empty. Update copies the money total into MoneyText each frame, so purchases show
 * at once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public ShopItemCell CellPrefab;
    public ShopData Data;
    public Text MoneyText;
    public Text CategoryText;
    public Transform CellsContainer;
    public string Type;
    
    // Use this for initialization
    void Start()
    {
        RepopulateCells(); 
    }

    // Update is called once per frame
    void Update()
    {
        MoneyText.text = Data.Money.ToString();
    }

    void RepopulateCells()
    {
        CategoryText.text = Type;
        // Destroy is deferred to the end of the frame, so counting forward over childCount still
        // reaches every old cell.
        for (int i = 0; i < CellsContainer.childCount; i++)
        {
            Destroy(CellsContainer.GetChild(i).gameObject);
        }

        var itemsToTest = Data.ShopItems;
        if (!string.IsNullOrEmpty(Type))
        {
            itemsToTest = itemsToTest.Where(x => x.Type == Type).ToList();
        }

        for (int i = 0; i < itemsToTest.Count; i++)
        {
           var cell = Instantiate(CellPrefab,CellsContainer);
           cell.Init(itemsToTest[i]);
        }
    }
}
