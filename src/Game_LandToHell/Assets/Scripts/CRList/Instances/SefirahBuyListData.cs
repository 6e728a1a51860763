/*
 * Carries a story string alongside the base list item data; the story can be replaced later
 * through the property and is dropped before the base release.
 */
using UnityEngine;
using EasyMotion2D;

public class SefirahBuyListData : CRListItemData
{
    private string _story;

    public SefirahBuyListData(ListElementType elementType, int index, Sprite sprite, string story)
        : base(elementType, index, sprite)
    {
        Init(story);
    }

    public void ReleaseSelf()
    {
        _story = null;

        base.ReleaseSelf();
    }

    private void Init(string story)
    {
        _story = story;
    }
   
    public string story
    {
        set { _story = value; }
        get { return _story; }
    }

}
