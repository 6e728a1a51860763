/*
 * Holds purchasable cash-item records and answers lookups on them by item type. When the class is
 * first used, the static array is filled by instantiating the GameData/ItemData prefab from
 * Resources and taking the list held by its GameDataCollection component. Each getter scans that
 * array linearly and returns the first entry whose _type matches, or a sentinel when none does.
 * Prices and price text depend on the currency that IAPAdaptor reports at call time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable()]
public class CashItemData
{
    public CashItemType     _type = 0;
    public CashItemCategory _category = 0;

    public string _name;
    public string _description;

    public int    _amount = 0;

    /// <summary>
    /// Only IAPCurrencyType.Won reads _priceKRW; every other currency type falls back to this
    /// dollar price.
    /// </summary>
    public float  _priceUSDollar = 0;         // USD
    public float  _priceKRW      = 0;         // KRW

    public CashItemData(){}

    /// <summary>
    /// Clears only the two strings; the numeric and enum fields keep their values.
    /// </summary>
    public void ReleaseSelf()
    {
        _name = null;
        _description = null;
    }
}

public sealed class CRCashItemData
{
    /// <summary>
    /// Filled once from a single GetItemSettings call, so later lookups never touch Resources
    /// again.
    /// </summary>
    public static readonly CashItemData[] WholeItemArray = GetItemSettings().ToArray();

    public static void Init()
    {
    }

    /// <summary>
    /// Item Data 가져오기
    /// 여러개 불러오는걸 방지하기 위해 static으로 변경함.
    /// </summary>
    public static List<CashItemData> GetItemSettings()
    {
        // Instantiate places a new copy of the prefab in the scene, so every direct call adds
        // another instance.
        GameObject itemData = UnityEngine.Object.Instantiate(Resources.Load("GameData/ItemData", typeof(GameObject))) as GameObject;

        if (itemData != null)
        {
            GameDataCollection dataCollection = itemData.GetComponent<GameDataCollection>();
            return dataCollection._sefirahCashDataList;
        }
        return null;
    }

    /// <summary>
    /// If several entries share a type, the earliest in the array wins; null means no entry
    /// matched.
    /// </summary>
    public static CashItemData GetDataOfCashItem(CashItemType type)
    {
        for(int i = 0, imax = WholeItemArray.Length; i < imax; ++i)
        {
            if(WholeItemArray[i]._type == type)
                return WholeItemArray[i];
        }
        return null;
    }

    public static string GetNameOfCashItem(CashItemType type)
    {
        for(int i = 0, imax = WholeItemArray.Length; i < imax; ++i)
        {
            if(WholeItemArray[i]._type == type)
                return WholeItemArray[i]._name;
        }
        return null;
    }

    /// <summary>
    /// The -1 sentinel keeps a missing item distinct from a real amount of 0.
    /// </summary>
    public static int GetAmountOfCashItem(CashItemType type)
    {
        for(int i = 0, imax = WholeItemArray.Length; i < imax; ++i)
        {
            if(WholeItemArray[i]._type == type)
                return WholeItemArray[i]._amount;
        }
        return -1;
    }

    public static string GetDescriptionOfCashItem(CashItemType type)
    {
        for(int i = 0, imax = WholeItemArray.Length; i < imax; ++i)
        {
            if(WholeItemArray[i]._type == type)
                return WholeItemArray[i]._description;
        }
        return null;
    }

    public static float GetPriceOfCashItem(CashItemType type)
    {
        for (int i = 0, imax = WholeItemArray.Length; i < imax; ++i)
        {
            if (WholeItemArray[i]._type == type)
            {
                float price = 0;

                // The currency is read on every call, so a change in IAPAdaptor takes effect on
                // the next lookup without reloading data.
                switch (IAPAdaptor.instance.iapCurrencyType)
                {
                    default:
                        price = WholeItemArray[i]._priceUSDollar;
                        break;
                    case IAPCurrencyType.Won:
                        price = WholeItemArray[i]._priceKRW;
                        break;
                }

                return price;
            }
        }
        // An unknown type yields -1, which GetPriceText formats like any other number.
        return -1;
    }

    public static CashItemCategory GetCategoryOfCashItem(CashItemType type)
    {
        for(int i = 0, imax = WholeItemArray.Length; i < imax; ++i)
        {
            if(WholeItemArray[i]._type == type)
                return WholeItemArray[i]._category;
        }
        // The None category is returned for an unknown type instead of null, since the result is
        // an enum.
        return CashItemCategory.None;
    }

    /// <summary>
    /// 가격 정보를 텍스트로 반환.
    /// </summary>
    public static string GetPriceText(CashItemType type)
    {
        string priceStr = null;

     
        if (priceStr == null)
        {
            string currencySymbol = "US$ ";
            switch (IAPAdaptor.instance.iapCurrencyType)
            {
                case IAPCurrencyType.Won:
                    {
                        // With N0 the number gets group separators and no decimals, and the
                        // localized unit follows it. For example, 1200 becomes "1,200" plus the
                        // unit under a culture that uses commas.
                        string price = GetPriceOfCashItem(type).ToString("N0");

                        currencySymbol = TextManager.GetText("CurrencyUnit_Korea");
                        priceStr = price + currencySymbol;
                    }
                    break;
                default:
                    {
                        // Plain ToString keeps any decimals, so 0.99 becomes "US$ 0.99", with the
                        // symbol placed before the number.
                        string price = GetPriceOfCashItem(type).ToString();
                        priceStr = currencySymbol + price;
                    }
                    break;
            }
        }

        return priceStr;
    }
}
