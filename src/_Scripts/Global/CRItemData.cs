/*
 * Loads the item definitions once from a Resources prefab and serves lookups, drop pools, reward
 * rolls, shop lists, sprites and equip checks over that one static array. Static field
 * initializers build WholeItemArray first, then the per-grade id arrays, then the per-episode drop
 * pools filtered from those, so every later query reads the same data. GetRewardItemIndex rolls a
 * chance, picks a grade, and takes a uniform pick from the pool that GetDropItemArray returns.
 * Shop lists come from a cache in _buyableItems built from the player's stage level;
 * RefreshItemBuyableArray clears it so the next request rebuilds it.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;



/// <summary>
/// Has no instance fields; every table is a static field filled by static initializers before the
/// tables are first used, so the Resources load in GetItemSettings happens on the class's first
/// use.
/// </summary>
public sealed class CRItemData
{


    
    /// <summary>
    /// Master item table in the order of the prefab's list. Lookups by id usually go through
    /// GetItemRealIndex, which scans this array. The buying-price, selling-price and ability
    /// getters instead index it with the id's numeric value, so they return the right item only
    /// when each item sits at the position equal to its id.
    /// </summary>
    public static readonly ItemData[] WholeItemArray = GetItemSettings().ToArray();

    /// <summary>
    /// C# runs static initializers in textual order. These lines must stay below WholeItemArray,
    /// which GetItemIndexByGradeType reads. They must also stay above the drop pools, which
    /// MakeDropItemArray builds from them; with the order swapped, MakeDropItemArray would find a
    /// null source and leave every pool null.
    /// </summary>
    public static readonly ItemIndexType[] normalItemIndexes = GetItemIndexByGradeType(ItemGradeType.Normal);
    public static readonly ItemIndexType[] rareItemIndexes   = GetItemIndexByGradeType(ItemGradeType.Rare);
    public static readonly ItemIndexType[] uniqueItemIndexes = GetItemIndexByGradeType(ItemGradeType.Unique);
    public static readonly ItemIndexType[] legendItemIndexes = GetItemIndexByGradeType(ItemGradeType.Legend);

    // 각 에피소드 별 드랍 가능한 아이템들을 초기화

    public static readonly ItemIndexType[] normalDropItems_ep1 = MakeDropItemArray(ItemGradeType.Normal, 1);
    /// <summary>
    /// Normal pools exist only for episodes 1 to 9; GetDropItemArray returns null for Normal in
    /// episodes 10 to 12.
    /// </summary>
    public static readonly ItemIndexType[] normalDropItems_ep2 = MakeDropItemArray(ItemGradeType.Normal, 2);
    public static readonly ItemIndexType[] normalDropItems_ep3 = MakeDropItemArray(ItemGradeType.Normal, 3);
    public static readonly ItemIndexType[] normalDropItems_ep4 = MakeDropItemArray(ItemGradeType.Normal, 4);
    public static readonly ItemIndexType[] normalDropItems_ep5 = MakeDropItemArray(ItemGradeType.Normal, 5);
    public static readonly ItemIndexType[] normalDropItems_ep6 = MakeDropItemArray(ItemGradeType.Normal, 6);
    public static readonly ItemIndexType[] normalDropItems_ep7 = MakeDropItemArray(ItemGradeType.Normal, 7);
    public static readonly ItemIndexType[] normalDropItems_ep8 = MakeDropItemArray(ItemGradeType.Normal, 8);
    public static readonly ItemIndexType[] normalDropItems_ep9 = MakeDropItemArray(ItemGradeType.Normal, 9);

    /// <summary>
    /// Rare pools cover all twelve episodes, as do the Unique pools below.
    /// </summary>
    public static readonly ItemIndexType[] rareDropItems_ep1 = MakeDropItemArray(ItemGradeType.Rare, 1);
    public static readonly ItemIndexType[] rareDropItems_ep2 = MakeDropItemArray(ItemGradeType.Rare, 2);
    public static readonly ItemIndexType[] rareDropItems_ep3 = MakeDropItemArray(ItemGradeType.Rare, 3);
    public static readonly ItemIndexType[] rareDropItems_ep4 = MakeDropItemArray(ItemGradeType.Rare, 4);
    public static readonly ItemIndexType[] rareDropItems_ep5 = MakeDropItemArray(ItemGradeType.Rare, 5);
    public static readonly ItemIndexType[] rareDropItems_ep6 = MakeDropItemArray(ItemGradeType.Rare, 6);
    public static readonly ItemIndexType[] rareDropItems_ep7 = MakeDropItemArray(ItemGradeType.Rare, 7);
    public static readonly ItemIndexType[] rareDropItems_ep8 = MakeDropItemArray(ItemGradeType.Rare, 8);
    public static readonly ItemIndexType[] rareDropItems_ep9 = MakeDropItemArray(ItemGradeType.Rare, 9);
    public static readonly ItemIndexType[] rareDropItems_ep10 = MakeDropItemArray(ItemGradeType.Rare, 10);
    public static readonly ItemIndexType[] rareDropItems_ep11 = MakeDropItemArray(ItemGradeType.Rare, 11);
    public static readonly ItemIndexType[] rareDropItems_ep12 = MakeDropItemArray(ItemGradeType.Rare, 12);

    public static readonly ItemIndexType[] uniqueDropItems_ep1 = MakeDropItemArray(ItemGradeType.Unique, 1);
    public static readonly ItemIndexType[] uniqueDropItems_ep2 = MakeDropItemArray(ItemGradeType.Unique, 2);
    public static readonly ItemIndexType[] uniqueDropItems_ep3 = MakeDropItemArray(ItemGradeType.Unique, 3);
    public static readonly ItemIndexType[] uniqueDropItems_ep4 = MakeDropItemArray(ItemGradeType.Unique, 4);
    public static readonly ItemIndexType[] uniqueDropItems_ep5 = MakeDropItemArray(ItemGradeType.Unique, 5);
    public static readonly ItemIndexType[] uniqueDropItems_ep6 = MakeDropItemArray(ItemGradeType.Unique, 6);
    public static readonly ItemIndexType[] uniqueDropItems_ep7 = MakeDropItemArray(ItemGradeType.Unique, 7);
    public static readonly ItemIndexType[] uniqueDropItems_ep8 = MakeDropItemArray(ItemGradeType.Unique, 8);
    public static readonly ItemIndexType[] uniqueDropItems_ep9 = MakeDropItemArray(ItemGradeType.Unique, 9);
    public static readonly ItemIndexType[] uniqueDropItems_ep10 = MakeDropItemArray(ItemGradeType.Unique, 10);
    public static readonly ItemIndexType[] uniqueDropItems_ep11 = MakeDropItemArray(ItemGradeType.Unique, 11);
    public static readonly ItemIndexType[] uniqueDropItems_ep12 = MakeDropItemArray(ItemGradeType.Unique, 12);

    /// <summary>
    /// Legend pools exist only for episodes 10 to 12. For episodes 1 to 9, GetDropItemArray's else
    /// branch hands back the Unique pool when asked for Legend.
    /// </summary>
    public static readonly ItemIndexType[] legendDropItems_ep10 = MakeDropItemArray(ItemGradeType.Legend, 10);
    public static readonly ItemIndexType[] legendDropItems_ep11 = MakeDropItemArray(ItemGradeType.Legend, 11);
    public static readonly ItemIndexType[] legendDropItems_ep12 = MakeDropItemArray(ItemGradeType.Legend, 12);

    /// <summary>
    /// Calls ReleaseSelf on every non-null entry and nulls its slot. Readonly guards only the array
    /// reference, not its elements, so the entries can be cleared in place. The scans elsewhere
    /// dereference entries without null checks, so call this only when no further item lookups will
    /// happen.
    /// </summary>
    public void ReleaseSelf()
    {
        // 아이템 데이터를 갖고 있던 배열의 원본을 파괴..
        if (WholeItemArray != null)
        {
            int count = WholeItemArray.Length;
            for (int i = 0 ; i < count ; ++i)
            {
                if (WholeItemArray[i] != null)
                {
                    WholeItemArray[i].ReleaseSelf();
                    WholeItemArray[i] = null;
                }
            }
        }
        
    }
    
    /// <summary>
    /// Instantiates the prefab at Resources path "GameData/ItemData" and takes itemDataList from
    /// its GameDataCollection component. WholeItemArray copies that list with ToArray, so the
    /// list's order in the prefab becomes the order of the master table.
    /// </summary>
    static List<ItemData> GetItemSettings()
    {
        GameObject itemGameObject = (GameObject)GameObject.Instantiate(Resources.Load("GameData/ItemData", typeof(GameObject)));
        List<ItemData> itemDataList = itemGameObject.GetComponent<GameDataCollection>().itemDataList;
        
        if (itemGameObject != null)
            return itemDataList;
        
        return null;
    }


    /// <summary>
    /// Items purchasable at the player's stage level when the cache was built. Null means not yet
    /// built, and each GetBuyable method builds it on demand.
    /// </summary>
    static ItemData[] _buyableItems = null;

    /// <summary>
    /// Resolves the item's slot with GetItemRealIndex and returns the drop flag for the episode.
    /// Episodes 1 to 12 each map to their own flag of dropEpData; any other episode number yields
    /// false, so no item enters a pool for it.
    /// </summary>
    static bool IsDropable(ItemIndexType itemIndex, int epNum)
    {
        // The ids passed in come from the grade arrays, which were built from WholeItemArray, so
        // the search finds a slot.
        int realIndex = GetItemRealIndex(itemIndex);
        switch(epNum) 
        {
        case 1:     return WholeItemArray[realIndex].dropEpData._1_YG1;
        case 2:     return WholeItemArray[realIndex].dropEpData._2_YG2;
        case 3:     return WholeItemArray[realIndex].dropEpData._3_YG3;
            
        case 4:     return WholeItemArray[realIndex].dropEpData._4_GD1;
        case 5:     return WholeItemArray[realIndex].dropEpData._5_GD2;
        case 6:     return WholeItemArray[realIndex].dropEpData._6_GD3;
            
        case 7:     return WholeItemArray[realIndex].dropEpData._7_NF1;
        case 8:     return WholeItemArray[realIndex].dropEpData._8_NF2;
        case 9:     return WholeItemArray[realIndex].dropEpData._9_NF3;
            
        case 10:    return WholeItemArray[realIndex].dropEpData._10_NF_ARENA1;
        case 11:    return WholeItemArray[realIndex].dropEpData._11_NF_ARENA2;
        case 12:    return WholeItemArray[realIndex].dropEpData._12_NF_Inanna;
        default:    return false;
        }
    }

    /// <summary>
    /// Filters the grade's id array down to the ids whose flag for epNum is set, keeping table
    /// order. For example, if the Rare array holds ids A, B and C and only B and C are flagged for
    /// episode 2, the result is [B, C]. An episode with no flagged items gives an empty array, not
    /// null. Null comes back only when the grade has no case below or its source array is still
    /// null.
    /// </summary>
    public static ItemIndexType[] MakeDropItemArray(ItemGradeType type, int epNum)
    {
        List<ItemIndexType> tempList = new List<ItemIndexType>();
        ItemIndexType[] sourceItemArray = null;

        switch (type)
        {
        case ItemGradeType.Normal:
            sourceItemArray = normalItemIndexes;    
            break;

        case ItemGradeType.Rare:
            sourceItemArray = rareItemIndexes;      
            break;

        case ItemGradeType.Unique:
            sourceItemArray = uniqueItemIndexes;    
            break;

        case ItemGradeType.Legend:
            sourceItemArray = legendItemIndexes;     
            break;
        }

        if (sourceItemArray != null)
        {
            for (int sourceCount = sourceItemArray.Length, i = 0;  i < sourceCount; ++i)
            {
                if (IsDropable(sourceItemArray[i], epNum))
                {
                    tempList.Add(sourceItemArray[i]);
                }
            }

            // ToArray gives each pool its own array, separate from the grade array it was filtered
            // from.
            return tempList.ToArray();
        }

        return null;
    }


    // 이 곳을 거치지 않고 normalDropItems_epX을 직접 접근해서 사용하지 말 것.
    public static ItemIndexType[] GetDropItemArray(ItemGradeType type, int epNum)
    {
        
        // Returns the prebuilt pool for the episode and grade without rebuilding anything. In
        // episodes 1 to 9, any grade other than Normal or Rare, Legend included, falls to the
        // Unique pool. In episodes 10 to 12, Normal and any unlisted grade return null, as does
        // any episode outside 1 to 12. Callers have to handle null and empty pools the same way.
        switch (epNum) 
        {
        case 1: 
            if      (type == ItemGradeType.Normal) return normalDropItems_ep1;
            else if (type == ItemGradeType.Rare)   return rareDropItems_ep1;
            else                                   return uniqueDropItems_ep1;
            
        case 2:
            if      (type == ItemGradeType.Normal) return normalDropItems_ep2;
            else if (type == ItemGradeType.Rare)   return rareDropItems_ep2;
            else                                   return uniqueDropItems_ep2;
            
        case 3:
            if      (type == ItemGradeType.Normal) return normalDropItems_ep3;
            else if (type == ItemGradeType.Rare)   return rareDropItems_ep3;
            else                                   return uniqueDropItems_ep3;
            
        case 4:
            if      (type == ItemGradeType.Normal) return normalDropItems_ep4;
            else if (type == ItemGradeType.Rare)   return rareDropItems_ep4;
            else                                   return uniqueDropItems_ep4;
            
        case 5:
            if      (type == ItemGradeType.Normal) return normalDropItems_ep5;
            else if (type == ItemGradeType.Rare)   return rareDropItems_ep5;
            else                                   return uniqueDropItems_ep5;
            
        case 6:
            if      (type == ItemGradeType.Normal) return normalDropItems_ep6;
            else if (type == ItemGradeType.Rare)   return rareDropItems_ep6;
            else                                   return uniqueDropItems_ep6;
            
        case 7:
            if      (type == ItemGradeType.Normal) return normalDropItems_ep7;
            else if (type == ItemGradeType.Rare)   return rareDropItems_ep7;
            else                                   return uniqueDropItems_ep7;
            
        case 8:
            if      (type == ItemGradeType.Normal) return normalDropItems_ep8;
            else if (type == ItemGradeType.Rare)   return rareDropItems_ep8;
            else                                   return uniqueDropItems_ep8;
            
        case 9:
            if      (type == ItemGradeType.Normal) return normalDropItems_ep9;
            else if (type == ItemGradeType.Rare)   return rareDropItems_ep9;
            else                                   return uniqueDropItems_ep9;
            
        case 10: 
            if      (type == ItemGradeType.Rare)   return rareDropItems_ep10;
            else if (type == ItemGradeType.Unique) return uniqueDropItems_ep10;
            else if (type == ItemGradeType.Legend) return legendDropItems_ep10;
            else                                   return null;
            
        case 11:
            if      (type == ItemGradeType.Rare)   return rareDropItems_ep11;
            else if (type == ItemGradeType.Unique) return uniqueDropItems_ep11;
            else if (type == ItemGradeType.Legend) return legendDropItems_ep11;
            else                                   return null;
            
        case 12:
            if      (type == ItemGradeType.Rare)   return rareDropItems_ep12;
            else if (type == ItemGradeType.Unique) return uniqueDropItems_ep12;
            else if (type == ItemGradeType.Legend) return legendDropItems_ep12;
            else                                   return null;

        default:    return null;
        }

    }

    // 이 곳을 거치지 않고 normalDropItems_epX을 직접 접근해서 사용하지 말 것.
    public static ItemIndexType GetRewardItemIndex(ItemGettingType type, float ratio, int epNum)
    {
        // Stays None unless the chance roll succeeds and the chosen pool has items; every
        // fall-through path returns it unchanged.
        ItemIndexType item = ItemIndexType.None;
        // With int arguments, UnityEngine.Random.Range excludes the maximum, so the roll is 1 to
        // 99. With ratio 30, rolls 1 to 29 pass, a 29-in-99 chance. A ratio of 1 or less never
        // passes, and a ratio of 100 or more always does.
        int randomRatio = UnityEngine.Random.Range(1, 100);

        if (randomRatio < ratio)
        {
            // Item getting types without a case here, such as Rare, RareUnique and Unique, go to
            // default and return None even after a successful roll.
            switch(type)
            {
            case ItemGettingType.Normal: 

                ItemIndexType[] itemArrayN = GetDropItemArray(ItemGradeType.Normal, epNum);
                if (itemArrayN != null && itemArrayN.Length > 0)
                {
                    int normalCount = itemArrayN.Length;
                    // Uniform pick over the pool; the exclusive maximum keeps the index within 0
                    // to Length - 1.
                    int randNormal = UnityEngine.Random.Range(0, normalCount);
                    item = itemArrayN[randNormal];
                    return item;
                }

                break;

            case ItemGettingType.NormalRare:

                int randTypeRatio = UnityEngine.Random.Range(1, 100);
                ItemIndexType[] itemArrayNR = null;

                // Rolls below Values.NRPool_rareRatio take the Rare pool and the rest take Normal.
                // If the chosen pool is null or empty, the case breaks and returns None; it does
                // not fall back to the other grade.
                if (randTypeRatio < Values.NRPool_rareRatio)
                    itemArrayNR = GetDropItemArray(ItemGradeType.Rare, epNum);
                else 
                    itemArrayNR = GetDropItemArray(ItemGradeType.Normal, epNum);

                if (itemArrayNR != null && itemArrayNR.Length > 0)
                {
                    int normalRareCount = itemArrayNR.Length;
                    int randNormalRare = UnityEngine.Random.Range(0, normalRareCount);
                    item = itemArrayNR[randNormalRare];
                    return item;
                }

                break;

            case ItemGettingType.NormalRareUnique:

                int randTypeRatioNRU = UnityEngine.Random.Range(1, 100);
                ItemIndexType[] itemArrayNRU = null;

                // The cheat forces the roll to 1, so the Unique pool is taken whenever
                // NRUPool_uniqueRatio is above 1.
                if (CheatSetting.topItemDropOnly)
                    randTypeRatioNRU = 1;

                // The thresholds are cumulative, so NRUPool_rareRatio must exceed
                // NRUPool_uniqueRatio for Rare to get any rolls. Were they 5 and 30, rolls 1 to 4
                // would pick Unique, 5 to 29 Rare, and 30 to 99 Normal.
                if (randTypeRatioNRU < Values.NRUPool_uniqueRatio)          
                    itemArrayNRU = GetDropItemArray(ItemGradeType.Unique, epNum);
                else if (randTypeRatioNRU < Values.NRUPool_rareRatio)
                    itemArrayNRU = GetDropItemArray(ItemGradeType.Rare, epNum);
                else 
                    itemArrayNRU = GetDropItemArray(ItemGradeType.Normal, epNum);

                if (itemArrayNRU != null && itemArrayNRU.Length > 0)
                {
                    int count = itemArrayNRU.Length;
                    int rand = UnityEngine.Random.Range(0, count);
                    item = itemArrayNRU[rand];
                    return item;
                }

                break;

            case ItemGettingType.RareUniqueLegend:

                int randTypeRatioRUL = UnityEngine.Random.Range(1, 100);
                ItemIndexType[] itemArrayRUL = null;

                // Same cheat as above: the roll becomes 1, so Legend is chosen whenever
                // RULPool_legendRatio is above 1.
                if (CheatSetting.topItemDropOnly)
                    randTypeRatioRUL = 1;

                // Same cumulative scheme: below RULPool_legendRatio picks Legend, below
                // RULPool_uniqueRatio picks Unique, and anything else picks Rare. In episodes 1 to
                // 9 the Legend branch receives the Unique pool from GetDropItemArray, so Legend
                // items come only from episodes 10 to 12.
                if (randTypeRatioRUL < Values.RULPool_legendRatio)
                    itemArrayRUL = GetDropItemArray(ItemGradeType.Legend, epNum);
                else if (randTypeRatioRUL < Values.RULPool_uniqueRatio)
                    itemArrayRUL = GetDropItemArray(ItemGradeType.Unique, epNum);
                else 
                    itemArrayRUL = GetDropItemArray(ItemGradeType.Rare, epNum);

                if (itemArrayRUL != null && itemArrayRUL.Length > 0)
                {
                    int rulCount = itemArrayRUL.Length;
                    int randRUL = UnityEngine.Random.Range(0, rulCount);
                    item = itemArrayRUL[randRUL];
                    return item;
                }
                break;

            default:
                
                return ItemIndexType.None;
            }
        }
        return item;
    }

    /// <summary>
    /// Scans the whole table and collects the ids of items of the given grade, in table order; a
    /// grade with no items gives an empty array. It runs during static initialization, so it
    /// depends on WholeItemArray being assigned first.
    /// </summary>
    public static ItemIndexType[] GetItemIndexByGradeType(ItemGradeType type)
    {
        int count = WholeItemArray.Length;
        List<ItemIndexType> itemList = new List<ItemIndexType>();

        for(int i = 0; i < count; i++)
        {
            if(WholeItemArray[i].gradeType == type)
                itemList.Add(WholeItemArray[i].id);
        }
        return itemList.ToArray();
    }

    /// <summary>
    /// Same scan as GetItemIndexByGradeType, but it returns the ItemData objects themselves rather
    /// than their ids.
    /// </summary>
    public static ItemData[] GetItemListByGradeType(ItemGradeType type)
    {
        int count = WholeItemArray.Length;
        List<ItemData> itemList = new List<ItemData>();

        for(int i = 0; i < count; i++)
        {
            if(WholeItemArray[i].gradeType == type)
                itemList.Add(WholeItemArray[i]);
        }
        return itemList.ToArray();
    }

    public static ItemData[] GetItemListByGettingType(ItemGettingType type)
    {
        int count = WholeItemArray.Length;
        List<ItemData> itemList = new List<ItemData>();

        switch(type) 
        {
        case ItemGettingType.Normal:          break;
        case ItemGettingType.NormalRare:      break;
        case ItemGettingType.NormalRareUnique:break;
        case ItemGettingType.Rare:            break;
        case ItemGettingType.RareUnique:      break;
        case ItemGettingType.Unique:          break;
        }

        for(int i = 0; i < count; i++)
        {
            ;
        }
        return itemList.ToArray();
    }

    /// <summary>
    /// Returns every item whose merchant data allows buying, with no stage-level filter, unlike the
    /// cached set built by SetBuyableItems.
    /// </summary>
    public static ItemData[] GetItemListByAbleToBuying()
    {
        int count = WholeItemArray.Length;
        List<ItemData> itemList = new List<ItemData>();

        for(int i = 0; i < count; i++)
        {
            if(WholeItemArray[i].merchantData._ableToBuying)
                itemList.Add(WholeItemArray[i]);
        }
        return itemList.ToArray();
    }

    /// <summary>
    /// Collects the items whose usingClass equals the given type, in table order.
    /// </summary>
    public static ItemData[] GetItemListByUsingClass(ItemUsingClassType type)
    {
        int count = WholeItemArray.Length;
        List<ItemData> itemList = new List<ItemData>();

        for(int i = 0; i < count; i++)
        {
            if(WholeItemArray[i].usingClass == type)
                itemList.Add(WholeItemArray[i]);
        }
        return itemList.ToArray();
    }

    public static string GetItemName(ItemIndexType id)
    {
        // The name comes from EnumUtil's string value for the enum member, not from the item
        // table.
        return EnumUtil.GetStringValue(id);
    }

    public static int GetItemBuyingPrice(ItemIndexType id)
    {
        // Indexes the table by the id's numeric value instead of searching it; see WholeItemArray
        // for the ordering this needs.
        return WholeItemArray[(int)id].merchantData._price;
    }

    /// <summary>
    /// A negative sellPrice means the selling price is derived from the buying price, scaled by
    /// ItemMerchantData.SELL_PRICE_RATIO. The int cast truncates toward zero: with price 999 and a
    /// ratio of 0.5, 499.5 becomes 499. A sellPrice of zero or more is returned as set, so zero
    /// means the item sells for nothing.
    /// </summary>
    public static int GetItemSellingPrice(ItemIndexType id)
    {
        ItemMerchantData merchantData = WholeItemArray[(int)id].merchantData;

        int sellingPrice = merchantData.sellPrice;

        if (0 > sellingPrice)
            sellingPrice = (int)(merchantData._price * ItemMerchantData.SELL_PRICE_RATIO);

        return sellingPrice;

    }

    public static List<PassiveAbility> GetItemAbillity(ItemIndexType id)
    {
        // Returns the item's own list reference, so a caller that edits it changes the shared item
        // data for every later lookup.
        return WholeItemArray[(int)id].passiveAbilityList;
    }

    /// <summary>
    /// Derives the category from the using class. The seven class weapons map to Weapon, the three
    /// armor weights to Armor and Common to Accessory. Anything else, including an id missing from
    /// the table, maps to None.
    /// </summary>
    public static ItemCategoryType GetItemCategoryType(ItemIndexType id)
    {
        ItemUsingClassType usingClass = GetItemUsingClass(id);

        switch(usingClass )
        {
        case ItemUsingClassType.Swordman:
        case ItemUsingClassType.Knight:
        case ItemUsingClassType.Berserker:  
        case ItemUsingClassType.Archer:     
        case ItemUsingClassType.Wizard:      
        case ItemUsingClassType.Mage:     
        case ItemUsingClassType.Assassin:  
            {
                return ItemCategoryType.Weapon;
            }
        case ItemUsingClassType.AR_Heavy:
        case ItemUsingClassType.AR_Light:
        case ItemUsingClassType.AR_Robe:    
            {
                return ItemCategoryType.Armor;  
            }
        case ItemUsingClassType.Common:  
            {
                return ItemCategoryType.Accessory; 
            }
        }

        return ItemCategoryType.None;
    }

    /// <summary>
    /// Returns None when the id is not in the table, which sends the category, asset-file and equip
    /// checks to their None or false results.
    /// </summary>
    public static ItemUsingClassType GetItemUsingClass(ItemIndexType id)
    {
        int realIndex = GetItemRealIndex(id);
        if (realIndex >= 0)
            return WholeItemArray[realIndex].usingClass;

        return ItemUsingClassType.None;
    }

    /// <summary>
    /// Returns null both for an id missing from the table and for an item whose allowableClasses is
    /// null. IsEquipableItem reads a null list as no class restriction.
    /// </summary>
    public static ClassType[] GetAllowableClasses(ItemIndexType id)
    {
        int realIndex = GetItemRealIndex(id);
        if (realIndex >= 0)
            return WholeItemArray[realIndex].allowableClasses;

        return null;
    }

    /// <summary>
    /// Linear scan that returns the slot of the first entry with the id, or -1. Each call costs a
    /// full pass in the worst case, and GetSprite reaches it three times per request.
    /// </summary>
    public static int GetItemRealIndex(ItemIndexType id)
    {
        int count = WholeItemArray.Length;
        for(int i = 0; i< count ; i++)
        {
            if(id == WholeItemArray[i].id)
            {
                return i;
            }
        }
        return -1;
    }




    /// <summary>
    /// Enum counterpart of the string mapping in GetItemUsingClassType; the two tables must change
    /// together when a using class is added. An unmapped class gives None.
    /// </summary>
    public static AssetFileType GetItemAssetFileName(ItemIndexType id)
    {
        ItemUsingClassType usingClass = GetItemUsingClass(id);
        
        switch(usingClass)
        {
        case ItemUsingClassType.Common:     return AssetFileType.ACC_Assets;

        case ItemUsingClassType.AR_Robe:    return AssetFileType.AR_FA_Assets;
        case ItemUsingClassType.AR_Heavy:   return AssetFileType.AR_IR_Assets;
        case ItemUsingClassType.AR_Light:   return AssetFileType.AR_LE_Assets;
            
        case ItemUsingClassType.Archer:     return AssetFileType.WE_AR_Assets;
        case ItemUsingClassType.Assassin:   return AssetFileType.WE_AS_Assets;
        case ItemUsingClassType.Berserker:  return AssetFileType.WE_BE_Assets;
        case ItemUsingClassType.Knight:     return AssetFileType.WE_KN_Assets;
        case ItemUsingClassType.Mage:       return AssetFileType.WE_MA_Assets;
        case ItemUsingClassType.Swordman:   return AssetFileType.WE_SW_Assets;
        case ItemUsingClassType.Wizard:     return AssetFileType.WE_WI_Assets;
        }

        return AssetFileType.None;
    }

    /// <summary>
    /// Uses the slot from GetItemRealIndex directly, so the id has to be in the table; -1 would
    /// index out of range. GetItemGrade below has the same precondition.
    /// </summary>
    public static int GetItemSpriteIndex(ItemIndexType id)
    {
        int realIndex = GetItemRealIndex(id);
        return WholeItemArray[realIndex].spriteId;
    }

    public static ItemGradeType GetItemGrade(ItemIndexType id)
    {
        int realIndex = GetItemRealIndex(id);
        return WholeItemArray[realIndex].gradeType;
    }

    /// <summary>
    /// Maps the using class to a sprite-asset name and loads it from Resources under
    /// "SpriteAssets/". The names match the AssetFileType members that GetItemAssetFileName returns
    /// for the same classes.
    /// </summary>
    static EasyMotion2D.SpriteAsset GetItemUsingClassType(ItemIndexType id)
    {
        string assetFileName = string.Empty;
        ItemUsingClassType usingClass = GetItemUsingClass(id);
        
        switch(usingClass)
        {
        case ItemUsingClassType.Common:     assetFileName = "ACC_Assets";   break;

        case ItemUsingClassType.Swordman:   assetFileName = "WE_SW_Assets"; break;
        case ItemUsingClassType.Knight:     assetFileName = "WE_KN_Assets"; break;
        case ItemUsingClassType.Berserker:  assetFileName = "WE_BE_Assets"; break;
        case ItemUsingClassType.Archer:     assetFileName = "WE_AR_Assets"; break;
        case ItemUsingClassType.Wizard:     assetFileName = "WE_WI_Assets"; break;
        case ItemUsingClassType.Mage:       assetFileName = "WE_MA_Assets"; break;
        case ItemUsingClassType.Assassin:   assetFileName = "WE_AS_Assets"; break;

        case ItemUsingClassType.AR_Heavy:   assetFileName = "AR_IR_Assets"; break;
        case ItemUsingClassType.AR_Light:   assetFileName = "AR_LE_Assets"; break;
        case ItemUsingClassType.AR_Robe:    assetFileName = "AR_FA_Assets"; break;
        }

        return (EasyMotion2D.SpriteAsset)Resources.Load("SpriteAssets/" + assetFileName, typeof(EasyMotion2D.SpriteAsset));
    }

    /// <summary>
    /// None returns null before any lookup. The sprite group is chosen by the grade's numeric
    /// value, so the asset's groups must be ordered like ItemGradeType. The frame is chosen by the
    /// item's spriteId; an index at or past the group's frame count returns null instead of
    /// throwing.
    /// </summary>
    public static EasyMotion2D.Sprite GetSprite(ItemIndexType id)
    {
        if (id == ItemIndexType.None)
            return null;

        EasyMotion2D.SpriteAsset spriteAsset = GetItemUsingClassType(id);
        EasyMotion2D.SpriteGroup[] spriteGroups = spriteAsset.spriteGroups;
        ItemGradeType gradeType = GetItemGrade(id);
        EasyMotion2D.Sprite[] sprites = spriteGroups[(int)gradeType].frames;
        int spriteIndex = GetItemSpriteIndex(id);

        if (spriteIndex >= sprites.Length)
            return null;
        return sprites[spriteIndex];
    }


    /// <summary>
    /// Clears the cache so the next GetBuyable call rebuilds it. The cache keeps the stage level it
    /// was built with, so this is needed after the player's stage level or the buy flags change.
    /// </summary>
    public static void RefreshItemBuyableArray()
    {
        _buyableItems = null;
    }

    /// <summary>
    /// Keeps items that are buyable and whose _allowStageNumber is at or below the current
    /// profile's _progressStageLevel. At level 3, items allowed from stage 0 to 3 pass and an item
    /// allowed from stage 4 does not. It reads GameManager.instance.currentProfile, so a profile
    /// must be loaded before the first GetBuyable call.
    /// </summary>
    static void SetBuyableItems()
    {
        int count = WholeItemArray.Length;
        List<ItemData> ItemList = new List<ItemData>();

        int playerStageLv = GameManager.instance.currentProfile._progressStageLevel;
        

        for(int i = 0; i < count; i++)
        {
            ItemMerchantData mdt = WholeItemArray[i].merchantData;

            if(mdt._ableToBuying && (mdt._allowStageNumber <= playerStageLv))
                ItemList.Add(WholeItemArray[i]);
        }
        _buyableItems = ItemList.ToArray();
    }

    /// <summary>
    /// Builds the cache on first use, then returns the ids of cached items whose using class is one
    /// of the seven weapon classes, in table order.
    /// </summary>
    public static ItemIndexType[] GetBuyableWeapons()
    {
        if (_buyableItems == null)
            SetBuyableItems();

        List<ItemIndexType> itemList = new List<ItemIndexType>();
        for(int buyableCount = _buyableItems.Length, i = 0 ; i < buyableCount ; ++i)
        {
            if (_buyableItems[i].usingClass == ItemUsingClassType.Archer   ||
                _buyableItems[i].usingClass == ItemUsingClassType.Assassin ||
                _buyableItems[i].usingClass == ItemUsingClassType.Berserker||
                _buyableItems[i].usingClass == ItemUsingClassType.Knight   ||
                _buyableItems[i].usingClass == ItemUsingClassType.Mage     ||
                _buyableItems[i].usingClass == ItemUsingClassType.Swordman ||
                _buyableItems[i].usingClass == ItemUsingClassType.Wizard   )
            {
                itemList.Add(_buyableItems[i].id);
            }
        }
        return itemList.ToArray();
    }

    public static ItemIndexType[] GetBuyableArmors()
    {
        if (_buyableItems == null)
            SetBuyableItems();

        List<ItemIndexType> itemList = new List<ItemIndexType>();
        for(int buyableCount = _buyableItems.Length, i = 0 ; i < buyableCount ; ++i)
        {
            if (_buyableItems[i].usingClass == ItemUsingClassType.AR_Heavy ||
                _buyableItems[i].usingClass == ItemUsingClassType.AR_Light ||
                _buyableItems[i].usingClass == ItemUsingClassType.AR_Robe  )
            {
                // Also drops entries whose _allowStageNumber is negative, although SetBuyableItems
                // let them into the cache.
                if (0 <= _buyableItems[i].merchantData._allowStageNumber)
                     itemList.Add(_buyableItems[i].id);
            }
        }
        return itemList.ToArray();
    }

    public static ItemIndexType[] GetBuyableAccessories()
    {
        if (_buyableItems == null)
            SetBuyableItems();

        List<ItemIndexType> itemList = new List<ItemIndexType>();
        for(int buyableCount = _buyableItems.Length, i = 0 ; i < buyableCount ; ++i)
        {
            // Accessories are the Common using class; the same negative-stage filter as for armors
            // applies.
            if (_buyableItems[i].usingClass == ItemUsingClassType.Common)
            {
                if (0 <= _buyableItems[i].merchantData._allowStageNumber)
                    itemList.Add(_buyableItems[i].id);
            }
        }
        return itemList.ToArray();
    }

    /// <summary>
    /// Linear search that returns the first entry with the id, or null when none matches, so
    /// callers must check the result for null.
    /// </summary>
    public static ItemData GetItemData(ItemIndexType id)
    {
        for (int count = WholeItemArray.Length, i = 0; i < count; ++i)
        {
            if (WholeItemArray[i].id == id)
            {
                return WholeItemArray[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Logs both inputs and the resolved using class on every call. Weapons require the exact
    /// matching class. Each armor weight maps to a group of classes: Heavy to Knight and Swordman,
    /// Light to Berserker and Archer, Robe to Wizard, Mage and Assassin. An id missing from the
    /// table resolves to None and returns false.
    /// </summary>
    public static bool IsEquipableItem(ClassType classType, ItemIndexType type)
    {
        CRLog.Log("IsEquipableItem classType: " + classType + " itemType: " + type);
        ItemUsingClassType usingClassType = GetItemUsingClass(type);

        CRLog.Log("usingClassType: "+usingClassType);
        switch (usingClassType)
        {
            // 주의. ClassType중 올바르지 않은 값으로 테스트 시 true 가 리턴될 확률 높음.
        case ItemUsingClassType.Common:
            {
                // A null class list lets any class equip the item. A non-null but empty list
                // matches no class and returns false.
                bool ableToEquip = false;
                ClassType[] allowableClasses =  GetAllowableClasses(type);

                if (allowableClasses == null)
                {
                    // 착용 클래스 제한이 없는 것이다.
                    ableToEquip = true;
                }
                else
                {
                    for (int allowableClassCount = allowableClasses.Length, i = 0; i < allowableClassCount; ++i)
                    {
                        if (classType == allowableClasses[i])
                        {
                            ableToEquip = true;
                            break;
                        }
                    }
                }
                
                return ableToEquip;
            }

        case ItemUsingClassType.AR_Heavy:
            {
                if (classType == ClassType.Knight || classType == ClassType.Swordman)
                    return true;

                break;
            }

        case ItemUsingClassType.AR_Light:
            {
                if (classType == ClassType.Berserker || classType == ClassType.Archer)
                    return true;

                break;
            }

        case ItemUsingClassType.AR_Robe:
            {
                if (classType == ClassType.Wizard || classType == ClassType.Mage || classType == ClassType.Assassin)
                    return true;

                break;
            }

        case ItemUsingClassType.Archer:
            {
                if (classType == ClassType.Archer)
                    return true;

                break;
            }
            
        case ItemUsingClassType.Assassin:
            {
                if (classType == ClassType.Assassin)
                    return true;

                break;
            }
            
        case ItemUsingClassType.Berserker:
            {
                if (classType == ClassType.Berserker)
                    return true;

                break;
            }
            
        case ItemUsingClassType.Knight:
            {
                if (classType == ClassType.Knight)
                    return true;

                break;
            }
            
        case ItemUsingClassType.Mage:
            {
                if (classType == ClassType.Mage)
                    return true;

                break;
            }
            
        case ItemUsingClassType.Swordman:
            {
                if (classType == ClassType.Swordman)
                    return true;

                break;
            }
            
        case ItemUsingClassType.Wizard:
            {
                if (classType == ClassType.Wizard)
                    return true;

                break;
            }
        } 

        return false;
    }

    /// <summary>
    /// Applies the same class rules as the item-based overload, keyed by list element type instead
    /// of by item. Accessories are always allowed here, with no check of a per-item class list, and
    /// unlisted element types return false.
    /// </summary>
    public static bool IsEquipableItem(ClassType classType, ListElementType type)
    {
        switch (type)
        {
        case ListElementType.ItemWeaponSword:
            {
                if (classType == ClassType.Swordman)
                    return true;

                break;
            }

        case ListElementType.ItemWeaponKnight:
            {
                if (classType == ClassType.Knight)
                    return true;

                break;
            }

        case ListElementType.ItemWeaponBerserker:
            {
                if (classType == ClassType.Berserker)
                    return true;

                break;
            }
            

        case ListElementType.ItemWeaponArcher:
            {
                if (classType == ClassType.Archer)
                    return true;

                break;
            }
            
        case ListElementType.ItemWeaponWizard:
            {
                if (classType == ClassType.Wizard)
                    return true;

                break;
            }
            
        case ListElementType.ItemWeaponMage:
            {
                if (classType == ClassType.Mage)
                    return true;

                break;
            }

        case ListElementType.ItemWeaponAssasin:
            {
                if (classType == ClassType.Assassin)
                    return true;

                break;
            }
            
        case ListElementType.ItemArmorHeavy:
            {
                if (classType == ClassType.Swordman || classType == ClassType.Knight)
                    return true;
                
                break;
            }
            
        case ListElementType.ItemArmorLight:
            {
                if (classType == ClassType.Archer || classType == ClassType.Berserker)
                    return true;

                break;
            }
            
        case ListElementType.ItemArmorRobe:
            {
                if (classType == ClassType.Mage || classType == ClassType.Wizard || classType == ClassType.Assassin)
                    return true;
                
                break;
            }
            
        case ListElementType.ItemAccessory:
            {
                return true;
            }
            
        }

        return false;
    }

    ////////////////
}
