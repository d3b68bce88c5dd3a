/*
 * Upgradeable item whose Level indexes both Prices and Values; the Next properties read one step
 * ahead of the current level.
 */
using System;
using UnityEngine;

[Serializable]
public class ShopItem
{
    public string Name;
    public string Type;

    public int Level;
    public int StartingLevel;
    public int[] Prices;
    public float[] Values;

    public int Price
    {
        get
        {
            return Prices[Level];
        }
    }

    public float Value
    {
        get
        {
            return Values[Level];
        }
    }

    public int NextPrice
    {
        get
        {
            return Prices[Level + 1];
        }
    }

    public float NextValue
    {
        get
        {
            return Values[Level + 1];
        }
    }

    public int MaxLevel {
        get
        {
            return Values.Length - 1;
        }
    }

    public bool IsLastLevel
    {
        get
        {
            // For example, four Values give MaxLevel 3, so Level 3 is the last level and NextPrice
            // is not to be read there; ShopItemCell checks this first.
            if (Values == null || Level >= MaxLevel)
                return true;

            return false;
        }
    }

    public bool IsOwned
    {
        get
        {
            // Level 0 counts as not owned; any other level counts as owned.
            if (Level == 0)
            {
                return false;
            }
            return true;
        }
    }

    public void Reset()
    {
        Level = StartingLevel;
    }
}
