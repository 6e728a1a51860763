/*
 * A list entry that only passes element type, index and sprite to CRListItemData.
 */
using UnityEngine;
using EasyMotion2D;

public class ItemSlotListItem : CRListItemData
{
    public ItemSlotListItem(ListElementType elementType, int index, Sprite sprite) : base(elementType, index, sprite)
    {
    }

    public void ReleaseSelf()
    {
        base.ReleaseSelf();
    }
}
