/*
 * ItemData derives an item's price, resale value, name and periodic reward from its level.
 * Sythetic_Item is the draggable UI piece sitting in a slot. Each frame it adds time to its
 * ItemData; when more than 5 seconds have built up, it pays timeReward into the Wallet and spawns
 * a rising coin label. Dragging reparents the piece to the shop object. Dropping it on "Sale"
 * frees its slot and sells it. Dropping it on nothing or on an unmatched object returns it to its
 * slot.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// ItemData 创建一个Item的假数据
/// </summary>
[System.Serializable]
public class ItemData
{
    public string itemName;
    public float buyCoins; //购买金额(商店)
    public float saleCoins; //出售合成区金额
    public float timeReward; //固定时间奖励金额
    public float timeCreatReward; //生成计时
    public float timeCreatRewardDefaut; //每五秒生成时间

    public ItemData(int value)
    {
        // Each level doubles every value: level 1 costs 1200, resells for 960 and pays 4; level 3
        // costs 4800, resells for 3840 and pays 16.
        buyCoins = (float) System.Math.Pow(2, value) * 600;                     //2^索引 * 600
        saleCoins = buyCoins * 0.8f;                     //money = buy x 80% (按个ICON价格80%)
        itemName = ShopItemData.itemNames[value - 1];
        timeReward = (float) System.Math.Pow(2, value) * 2;                     //固定时间奖励金额 每5秒生成金额 2^索引 * 2
        timeCreatReward = 0;
        timeCreatRewardDefaut = 5;
    }
}

public class Sythetic_Item : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private int index; //index=1,2,3,4,5,6,7
    [HideInInspector] public Transform parent;
    private Transform grandParent;
    private Image image;
    [SerializeField] public ItemData itemData;

    /// <summary>
    /// The setter rebuilds itemData, which also resets the reward timer, so a level change restarts
    /// the 5-second cycle.
    /// </summary>
    public int m_Index
    {
        get { return index; }
        set
        {
            index = value;
            itemData = new ItemData(index);
        }
    }

    private void Awake()
    {
        image = GetComponent<Image>();
        parent = this.transform.parent;
        // An object at "UI/Shop/Knife Shop" must exist; it becomes the parent while dragging.
        grandParent = GameObject.Find("UI/Shop/Knife Shop").transform;
        // Awake runs during Instantiate, before OnIndexChange, so the name is "sy_item0" until the
        // level is set.
        this.gameObject.name = "sy_item" + m_Index;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start runs after the OnIndexChange call that follows Instantiate, so this rebuilds
        // itemData for that level and zeroes its timer again.
        itemData = new ItemData(index);
    }

    // Update is called once per frame
    void Update()
    {
        CreatRewardByTime();
    }

    public void OnIndexChange(int value)
    {
        m_Index = value;
        image.sprite = Resources.Load("knife " + m_Index + " icon", typeof(Sprite)) as
            Sprite;
        this.gameObject.name = "sy_item" + m_Index;
        // When no sprite exists for the level, the image is tinted opaque black.
        if (image.sprite == null)
        {
            image.color = new Color(0, 0, 0, 1);
        }

        GetComponentInChildren<Text>().text = m_Index.ToString();
    }

    /// <summary>
    /// Refreshes the visuals for the current level without touching itemData, so the reward timer
    /// keeps running.
    /// </summary>
    public void OnIndexChange()
    {
        image.sprite = Resources.Load("knife " + m_Index + " icon", typeof(Sprite)) as
            Sprite;
        this.gameObject.name = "sy_item" + m_Index;
        if (image.sprite == null)
        {
            image.color = new Color(0, 0, 0, 1);
        }

        GetComponentInChildren<Text>().text = m_Index.ToString();
    }

    void CreatRewardByTime()
    {
        itemData.timeCreatReward += Time.deltaTime;
        // The comparison is strictly greater than 5, and the reset to 0 drops any overshoot. The
        // reward goes to Wallet.Money, not ShopDataManager.CurCoins.
        if (itemData.timeCreatReward > itemData.timeCreatRewardDefaut)
        {
            itemData.timeCreatReward = 0;
            Singleton<Wallet>.Instance.Money += (int)itemData.timeReward;
            GameObject go = Instantiate(Resources.Load("sy_item_Coinadd", typeof(GameObject)) as GameObject,
                this.transform);
            go.transform.localPosition = Vector2.zero; //位置重置
            // Made the last sibling so the label draws above the item's own children.
            go.transform.SetAsLastSibling();
            go.SetActive(true);
            ShopDataManager.CoinTxT((long)itemData.timeReward, go.GetComponent<Text>());
            //飘向父级 
            var targetY = go.transform.localPosition.y;
            // The label rises 80 units over 1 second with a cubic ease-out and is destroyed when
            // the tween ends.
            go.transform.DOLocalMoveY(targetY + 80, 1).SetEase(Ease.OutCubic)
                .OnComplete(() => { DestroyImmediate(go); });
        }
    }


    //开始拖拽
    public void OnBeginDrag(PointerEventData eventData)
    {
        // The original slot stays in parent, which was captured in Awake, so later code can still
        // return the item there or free that slot.
        transform.parent = grandParent;
    }

    //拖拽
    public void OnDrag(PointerEventData eventData)
    {
        // With raycasts off, the pointer's hit on release lands on whatever lies under the item
        // rather than on the item itself. It is turned back on in OnEndDrag.
        image.raycastTarget = false;
        Vector3 pos;
        RectTransform rectTransform = gameObject.transform.GetComponent<RectTransform>();
        // Projects the screen pointer onto the item's rect plane through the press camera; the
        // position changes only when the projection succeeds.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position,
            eventData.pressEventCamera, out pos))
        {
            rectTransform.transform.position = pos;
        }
    }

    //拖拽结束
    public void OnEndDrag(PointerEventData eventData)
    {
        var target = eventData.pointerCurrentRaycast.gameObject;
        image.raycastTarget = true;
        if (target == null)
        {
            transform.parent = parent;
            transform.localPosition = Vector2.zero; //位置重置
            return;
        }

        // Names are matched by substring. Drops on a slot or on another item end here without
        // reparenting.
        if (target.name.Contains("Hole_item")) //放置到合成孔
        {
            return;
        }

        if (target.name.Contains("sy_item")) //放置到合成位置
        {
            return;
        }

        if (target.name.Contains("Sale")) //回收
        {
            // The slot is marked empty before the item is destroyed, so buying can reuse it. In
            // the tutorial, mask4 gives way to mask5.
            parent.GetComponent<Hole_Item>().item_Index = 0;
            FindObjectOfType<SytheticManager>().SaleItem(itemData);
            DestroyImmediate(gameObject);
            var mFirstPlay = FindObjectOfType<FirstPlay>();
            if (mFirstPlay.bfirstPlay)
            {
                mFirstPlay.FirstPlayPan.SetActive(true);
                mFirstPlay.mask4.SetActive(false);
                mFirstPlay.mask5.SetActive(true);
                mFirstPlay.clickTime++;
            }

            return;
        }

        // Any other target sends the item back to the center of its slot.
        transform.parent = parent;
        transform.localPosition = Vector2.zero; //位置重置
    }
}
