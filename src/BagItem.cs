/*
 * One selectable slot of a Window_Bag. BagItem displays an ItemInfo's sprite, shows selection with
 * an icon outline and a 1.25x scale, and hands clicks back to its bag through SelectItem. Init
 * must run first because it caches the icon transform and Outline that the other methods use.
 * Refresh fills and shows the slot, and Clear empties and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagItem : MonoBehaviour
{
    public Image m_Trigger;
    public Image m_Icon;
    private Outline m_OutLine;
    public RectTransform m_IconTrans { get; private set; }
    public ItemInfo m_Info { get; private set; }
    public Window_Bag m_Bag { get; private set; }
    public void Init(Window_Bag bag)
    {
        m_Bag = bag;
        m_IconTrans = m_Icon.rectTransform;
        m_OutLine = m_Icon.GetComponent<Outline>();
    }
    public void Refresh(ItemInfo info)
    {
        m_Info = info;
        m_Icon.sprite = info.m_Sprite;
        gameObject.SetActive(true);

    }
    public void Clear()
    {
        m_Info = null;
        m_Icon.sprite = null;
        // Scale is reset here too, so a slot cleared while selected does not reappear enlarged.
        m_IconTrans.localScale = new Vector3(1, 1, 1);
        gameObject.SetActive(false);
    }
    public void UnSelect()
    {

        m_OutLine.enabled = false;
        m_IconTrans.localScale = new Vector3(1f, 1f, 1);

    }
    public void Select()
    {

        m_OutLine.enabled = true;

        m_IconTrans.localScale = new Vector3(1.25f, 1.25f, 1.25f);

    }
    public void Btn_ItemClick()
    {
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        m_Bag.SelectItem(this);
    }
}
public class ItemInfo
{
    public string m_ItemName;
    public ItemType m_ItemType;
    public Sprite m_Sprite;
    /// <summary>
    /// Sprite stays null with this constructor.
    /// </summary>
    public ItemInfo(string Name, ItemType ItemType = ItemType.Normal)
    {
        m_ItemName = Name;
        m_ItemType = ItemType;
    }
    public ItemInfo(string Name, Sprite Sprite, ItemType ItemType = ItemType.Normal)
    {
        m_ItemName = Name;
        m_Sprite = Sprite;
        m_ItemType = ItemType;
    }
}
