/*
 * Shows the player's items as BagItem slots and lets one be picked or dragged. Depending on its
 * type, the chosen item opens a large picture view or a level pop. m_SelectedItem is the single
 * shared selection: selecting, dragging, using, deleting and closing views all unselect and
 * replace it. Slots come from m_FreeItems before new ones are instantiated. Small floating images
 * are pooled in m_Floating and reused for both the pickup flight and the drag preview. Whether the
 * large view is open is read from m_CSIcon.sprite being non-null.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_Bag : WindowBase
{
    public Image m_CSIcon;

    public RectTransform m_CSTrans;

    public RectTransform m_ContentTrans;

    public RectTransform m_BarTrans;

    public GameObject m_BagItemPrefab;

    private Tweener m_OpenCSTweener;

    private Image m_DragFloating;

    /// <summary>
    /// ClearBag relies on BagItem.Clear taking an item out of this list; otherwise its loop never
    /// ends.
    /// </summary>
    internal List<BagItem> m_BusyItems = new List<BagItem>();

    internal Stack<BagItem> m_FreeItems = new Stack<BagItem>();

    private Stack<Image> m_Floating = new Stack<Image>();

    public BagItem m_SelectedItem
    {
        get;
        private set;
    }

    /// <summary>
    /// Set by DragStart and cleared on any left button release. m_IsDragItemNow is true only while
    /// a drag preview exists.
    /// </summary>
    public bool m_IsDraged
    {
        get;
        private set;
    }

    public bool m_IsDragItemNow
    {
        get;
        private set;
    }

    public override void Init(WindowName Name)
    {
        base.Init(Name);

        // OpenCS plays this scale tween and CloseCS rewinds it. The bar below is shifted by
        // UIRoot.m_UpPos, so UIRoot.Init must already have run.
        m_OpenCSTweener = m_CSTrans.DOScale(Vector3.one, 0.3f)
                                     .SetEase(Ease.OutBack)
                                     .SetAutoKill(false)
                                     .Pause<Tweener>();
        //随刘海移动
        m_BarTrans.anchoredPosition = new Vector2(m_BarTrans.anchoredPosition.x, m_BarTrans.anchoredPosition.y + UIRoot.Instance.m_UpPos);
    }

    private void Update()
    {
        // Releasing the left button ends the drag and puts the item back in its slot, still
        // selected.
        if(Input.GetMouseButtonUp(0))
        {
            m_IsDraged = false;
            if (m_IsDragItemNow)
            {
                DragEnd();
            }
        }
        
        if (!m_IsDragItemNow)
        { return; }
        //拖动道具
        m_DragFloating.rectTransform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The preview is placed at the pointer's world point and then moved by (-30, 30) anchored
        // units, so it sits up and left of the pointer.
        m_DragFloating.rectTransform.anchoredPosition = m_DragFloating.rectTransform.anchoredPosition + new Vector2(-30, 30);
    }

    public void DragStart(BagItem item)
    {
        m_IsDraged = true;
        // A preview that is still active goes back to the pool first, so only one drag preview
        // exists at a time.
        if (m_IsDragItemNow)
        {
            DragEnd();
        }

        if (m_SelectedItem != null)
        {
            m_SelectedItem.UnSelect();
        }
        m_SelectedItem = item;
        // The slot is hidden while its item is dragged, and DragEnd shows it again.
        item.gameObject.SetActive(false);
        m_DragFloating = AddFloating(item.m_Info);
        m_IsDragItemNow = true;
    }

    public void DragEnd()
    {
        // Needs m_SelectedItem and m_DragFloating to have been set by DragStart.
        m_SelectedItem.gameObject.SetActive(true);
        m_SelectedItem.Select();
        m_DragFloating.enabled = false;
        m_Floating.Push(m_DragFloating);
        m_DragFloating = null;
        m_IsDragItemNow = false;
    }

    public void SelectItem(BagItem Item)
    {
        ItemInfo ItemInfo = Item.m_Info;
        if(m_SelectedItem == null) //第一次选择道具
        {
            // Only Tip and BagPop items open anything; other types are just selected below.
            if(ItemInfo.m_ItemType == ItemType.Tip)
            {
                OpenCS(ItemInfo);
            }
            else if(ItemInfo.m_ItemType == ItemType.BagPop)
            {
                OpenBagPop(Item.m_Info);
            }
        }
        else //已经有选中的道具了
        {
            m_SelectedItem.UnSelect();
            if (m_SelectedItem == Item)//当前已经选中道具并且再次点击，取消选中
            {
                // Clicking the same item again closes its pop or large view; CloseCS also clears
                // the selection.
                if (m_SelectedItem.m_Info.m_ItemType == ItemType.BagPop)
                {
                    LevelManager.Instance.ClosePop();
                }
                else if(m_CSIcon.sprite != null)
                {
                    CloseCS();
                }
                m_SelectedItem = null;
                return;
            }

            if (ItemInfo.m_ItemType == ItemType.Tip)
            {
                OpenCS(ItemInfo);
            }
            else if (ItemInfo.m_ItemType == ItemType.BagPop)
            {
                OpenBagPop(ItemInfo);
            }
            else
            {
                // Choosing an item of another type hides a large view left open by a Tip item.
                if (m_CSIcon.sprite != null)
                {
                    CloseCS();
                }
            }
        }
        m_SelectedItem = Item;
        m_SelectedItem.Select();
    }

    public BagItem GetItem(ItemInfo Info)
    {
        BagItem tempBagItem = AddBagItem();
        tempBagItem.Refresh(Info);
        // The target slot is known before the flight starts, so the preview flies to where the
        // item now sits.
        Floating(tempBagItem);
        return tempBagItem;
    }

    public void UseItem(bool Destroy = true)
    {
        if (m_IsDragItemNow)
        {
            DragEnd();
        }
        // Requires a selected item, since a null m_SelectedItem throws here. With Destroy false,
        // the item stays in the bag but is unselected.
        m_SelectedItem.UnSelect();
        if (Destroy)
        {
            m_SelectedItem.Clear();
        }
        m_SelectedItem = null;
    }

    public bool IsSelect(string ItemName)
    {
        if (m_SelectedItem != null && m_SelectedItem.m_Info.m_ItemName.Equals(ItemName))
        {
            return true;
        }
        return false;
    }

    public void DeleteItem(string ItemName)
    {
        // Only the first item with this name is found. It is deleted whether or not it is selected.
        BagItem DeleteItem = m_BusyItems.Find((BagItem bagItem) =>
        {
            return bagItem.m_Info.m_ItemName.Equals(ItemName);
        });
        if(DeleteItem != null)
        {
            if(m_SelectedItem == DeleteItem)
            {
                // Ending the drag first returns its preview to the pool before the item is
                // cleared.
                if (m_IsDragItemNow)
                {
                    DragEnd();
                }
                DeleteItem.UnSelect();
                m_SelectedItem = null;
            }
            DeleteItem.Clear();
        }
    }

    public void ClearBag()
    {
        CloseCS();
        if(m_SelectedItem != null)
        {
            m_SelectedItem.UnSelect();
        }
        while(m_BusyItems.Count > 0)
        {
            // Always index 0, because each Clear call must take that item out of m_BusyItems.
            m_BusyItems[0].Clear();
        }
    }

    //add item
    private BagItem AddBagItem()
    {
        BagItem tempItem;
        if (m_FreeItems.Count > 0)
        {
            tempItem = m_FreeItems.Pop();
            // A reused slot moves to the end of the content, so new items appear last.
            tempItem.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else
        {
            tempItem = Instantiate(m_BagItemPrefab).GetComponent<BagItem>();
            tempItem.Init(this);
            // Passing false makes the slot take its place in the content's layout instead of
            // keeping its world position.
            tempItem.GetComponent<RectTransform>().SetParent(m_ContentTrans, false);
        }
        return tempItem;
    }

    //add floating
    private Image AddFloating(ItemInfo info)
    {
        Image tempImage;
        if (m_Floating.Count > 0)
        {
            tempImage = m_Floating.Pop();
        }
        else
        {
            tempImage = new GameObject("Floating", typeof(Image)).GetComponent<Image>();
            tempImage.preserveAspect = true;
            // Previews ignore raycasts, so they never block clicks on what lies under them.
            tempImage.raycastTarget = false;
            tempImage.rectTransform.sizeDelta = new Vector2(100f, 100f);
            tempImage.transform.SetParent(transform, false);
        }
        tempImage.sprite = info.m_Sprite;
        tempImage.enabled = true;
        return tempImage;
    }

    //Floating moving
    private void Floating(BagItem bagItem)
    {
        bagItem.m_Icon.enabled = false;
        var Floating = AddFloating(bagItem.m_Info);
        var FloatingTrans = Floating.rectTransform;
        Floating.rectTransform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        CoroutineManager.Instance.DelayStart(() => 
        {
            // The slot position is read when the delayed action runs, not when GetItem returns.
            // Over 0.5 seconds the preview flies there; then the slot icon is shown and the
            // preview is pooled.
            FloatingTrans.DOMove(bagItem.transform.position, 0.5f).OnComplete(() =>
            {
                bagItem.m_Icon.enabled = true;
                Floating.enabled = false;
                m_Floating.Push(Floating);
            });
        });
    }

    private void OpenBagPop(ItemInfo info)
    {
        if (m_CSIcon.sprite != null)
        {
            CloseCS();
        }
        LevelManager.Instance.OpenBagPop(info.m_ItemName);
    }

    public void CloseBagPop(string ItemName)
    {
        // The selection is cleared only if the named item is still selected; closing the pop of
        // another item leaves it alone.
        if (m_SelectedItem != null && ItemName.Equals(m_SelectedItem.m_Info.m_ItemName))
        {
            m_SelectedItem.UnSelect();
            m_SelectedItem = null;
        }
    }

    private void OpenCS(ItemInfo Info)
    {
        // The sprite doubles as the open flag that SelectItem and OpenBagPop check.
        m_CSIcon.sprite = Info.m_BigSprite;
        m_OpenCSTweener.PlayForward();
    }

    private void CloseCS()
    {
        if (m_SelectedItem != null)
        {
            m_SelectedItem.UnSelect();
        }
        m_SelectedItem = null;
        m_CSIcon.sprite = null;
        m_OpenCSTweener.Rewind(true);
    }

    public void Btn_CloseBig()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice, 1f);
        CloseCS();
    }
}
