/*
 * Serializable data for one bag item: its name, type, icon sprite and optional large sprite. The
 * name-and-type constructor leaves both sprites null.
 */
using UnityEngine;

[System.Serializable]
public class ItemInfo 
{
	public string m_ItemName;
    public ItemType m_ItemType;
	public Sprite m_Sprite;
	public Sprite m_BigSprite;

    public ItemInfo(string name, ItemType type = ItemType.Normal)
    {
        m_ItemName = name;
        m_ItemType = type;
    }

    public ItemInfo(string name, Sprite sprite, ItemType type = ItemType.Normal, Sprite bigSprite = null)
    {
        m_ItemName = name;
        m_Sprite = sprite;
        m_ItemType = type;
        m_BigSprite = bigSprite;
    }
}
