/*
 * Runs a board of merge slots: the Hole_Item components on this object's direct children, where
 * item_Index holds an item level and 0 means empty. Start rebuilds the slot list from the children
 * and raises the shared CurMaxLevel to the highest level on the board. It then sets the main buy
 * button's price and icon. Buying fills the first empty slot in child order with a new "sy_item"
 * prefab and takes ItemData.buyCoins from ShopDataManager.CurCoins; selling adds saleCoins back.
 * Each frame the board's total 5-second reward is shown as a per-second rate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 合成Keys
/// </summary>
public class SytheticKey
{
    public const string Hole_ItemIndex = "Hole_ItemIndex";
}

public class SytheticManager : MonoBehaviour
{
    /// <summary>
    /// This list is rebuilt from the children in Start, so anything assigned in the Inspector is
    /// replaced. Its order decides which empty slot is filled first.
    /// </summary>
    public List<Hole_Item> hole_Items; //合成区域控制
    public Button defaultBuyBtn; //只下默认总等级生成新ITEM
    public Text coinCreatNortime; //单位时间产生

    // Start is called before the first frame update
    void Start()
    {
        //获取控制区域 遍历 获取Level的材质
        gethole_Items();
        gethole_MaxLevel();
        BuyItemPointCount();
    }

    // Update is called once per frame
    void Update()
    {
        //产生金币效率
        coinCreatNortime.text = "";
        // Integer division by the 5-second period. Two level-1 items give 4 + 4 = 8, and 8 / 5
        // shows 1/s, with the remainder dropped.
        ShopDataManager.CoinTxT(this.getholeItemReward() / 5, coinCreatNortime);
        coinCreatNortime.text += "/s";
    }

    public void BuyItem() //主按钮点击购买
    {
        // The level offered is CurMaxLevel minus 3, never below 1. A max of 5 gives level 2 at
        // 2^2*600 = 2400 coins; a max of 3 or less gives level 1.
        var index = ShopDataManager.GetInstance().CurMaxLevel - 3; //初始0,1,2,3,4当前总索引大于5得
        if (index <= 0) index = 1;
        var data = new ItemData(index);
        // Coins are checked before the slot search, but they are deducted only once a slot is
        // actually filled.
        if (data.buyCoins > ShopDataManager.GetInstance().CurCoins)
        {
            FindObjectOfType<TIP>().ShowMessage("金币不足");
            return;
        }

        // The loop breaks at the first empty slot, so reaching the last index while it is occupied
        // means every slot is full.
        for (int i = 0; i < hole_Items.Count; i++)
        {
            if (hole_Items[i].item_Index == 0)
            {
                var item = (GameObject)Instantiate(Resources.Load("sy_item", typeof(GameObject)), hole_Items[i].transform);
                item.transform.localPosition = Vector2.zero;
                item.GetComponent<Sythetic_Item>().OnIndexChange(index);
                //更新显示 更新当前data
                hole_Items[i].item_Index = index;
                ShopDataManager.GetInstance().CurCoins -= (int) data.buyCoins;
                var mFirstPlay = FindObjectOfType<FirstPlay>();
                // Tutorial steps: clickTime 1 moves to mask2, and 2 moves to mask3 and starts the
                // "move" animation. A FirstPlay object must exist in the scene.
                if (mFirstPlay.bfirstPlay)
                {
                    mFirstPlay.FirstPlayPan.SetActive(true);
                    if (mFirstPlay.clickTime == 1)
                    {
                        mFirstPlay.mask1.SetActive(false);
                        mFirstPlay.mask2.SetActive(true);
                        mFirstPlay.clickTime++;
                    }
                    else if (mFirstPlay.clickTime == 2)
                    {
                        mFirstPlay.mask2.SetActive(false);
                        mFirstPlay.mask3.SetActive(true);
                        mFirstPlay.clickTime++;
                        mFirstPlay.animator.SetBool("move",true);
                    }
                }

                break;
            }
            else
            {
                if (i == hole_Items.Count - 1)
                {
                    FindObjectOfType<TIP>().ShowMessage("没有多余空位");
                }
            }
        }
    }

    /// <summary>
    /// Shop purchase of an explicit level, with the same flow but no tutorial steps. value must be
    /// at least 1 and within ShopItemData.itemNames, because ItemData reads itemNames[value - 1].
    /// </summary>
    public void BuyItem(int value) //从商店购买
    {
        ItemData data = new ItemData(value);
        if (data.buyCoins > ShopDataManager.GetInstance().CurCoins)
        {
            FindObjectOfType<TIP>().ShowMessage("金币不足");
            return;
        }

        for (int i = 0; i < hole_Items.Count; i++)
        {
            if (hole_Items[i].item_Index == 0)
            {
                var item = (GameObject)Instantiate(Resources.Load("sy_item", typeof(GameObject)), hole_Items[i].transform);
                item.transform.localPosition = Vector2.zero;
                item.GetComponent<Sythetic_Item>().OnIndexChange(value);
                //更新显示 更新当前data
                hole_Items[i].item_Index = value;
                ShopDataManager.GetInstance().CurCoins -= (int) data.buyCoins;
                break;
            }
            else
            {
                if (i == hole_Items.Count - 1)
                {
                    FindObjectOfType<TIP>().ShowMessage("没有多余空位");
                }
            }
        }
    }

    /// <summary>
    /// Places an item with no coin check or charge, and does nothing when free is false. A call
    /// with only an int binds to the paid overload above, so this one is reached only with an
    /// explicit bool.
    /// </summary>
    public void BuyItem(int value, bool free = true)
    {
        if (!free)
        {
            return;
        }

        ItemData data = new ItemData(value);
        for (int i = 0; i < hole_Items.Count; i++)
        {
            if (hole_Items[i].item_Index == 0)
            {
                var item = (GameObject) Instantiate(Resources.Load("sy_item", typeof(GameObject)),
                    hole_Items[i].transform);
                item.transform.localPosition = Vector2.zero;
                item.GetComponent<Sythetic_Item>().OnIndexChange(value);
                //更新显示 更新当前data
                hole_Items[i].item_Index = value;
                break;
            }
            else
            {
                if (i == hole_Items.Count - 1)
                {
                    FindObjectOfType<TIP>().ShowMessage("没有多余空位");
                }
            }
        }
    }

    public void SaleItem(ItemData item)
    {
        // A level-1 item bought for 1200 sells back for 960, which is 80%, cast to int.
        ShopDataManager.GetInstance().CurCoins += (int) item.saleCoins;
    }

    /// <summary>
    /// True if any slot is free. The search stops at the first free slot, so the message shows only
    /// when every slot is taken.
    /// </summary>
    public bool isHasSpaces() //有空位 return true
    {
        // An empty slot list returns false without showing the message.
        var hasSpaces = false;

        for (int i = 0; i < hole_Items.Count; i++)
        {
            if (hole_Items[i].item_Index != 0)
            {
                if (i == hole_Items.Count - 1)
                {
                    FindObjectOfType<TIP>().ShowMessage("没有多余空位");
                    hasSpaces = false;
                }
            }
            else
            {
                hasSpaces = true;
                break;
            }
        }

        return hasSpaces;
    }

    public void BuyItemPointCount()
    {
        // Uses the same level formula as BuyItem(), so the label shows the price of what the main
        // button buys.
        var index = ShopDataManager.GetInstance().CurMaxLevel - 3;
        if (index <= 0) index = 1;
        ItemData data = new ItemData(index);
        ShopDataManager.CoinTxT((long) data.buyCoins, defaultBuyBtn.GetComponentInChildren<Text>());
        // Levels start at 1 but skins is indexed from 0. The button's second child must hold an
        // Image.
        defaultBuyBtn.transform.GetChild(1).GetComponent<Image>().sprite =
            FindObjectOfType<KnifeShopManager>().skins[index - 1].Icon;
    }

    public void gethole_Items()
    {
        if (hole_Items == null)
        {
            // The list is created or cleared before refilling, so repeated calls do not add
            // duplicate slots.
            this.hole_Items=new List<Hole_Item>();
        }
        else
        {
            this.hole_Items.Clear();
        }
        
        for (int i = 0; i < this.transform.childCount; i++)
        {
            // A child without a Hole_Item adds a null entry.
            hole_Items.Add(this.transform.GetChild(i).GetComponent<Hole_Item>());
        }
    }

    //获取遍历最大组件等级
    public void gethole_MaxLevel()
    {
        // Starts at 1, so an empty board reports 1. CurMaxLevel is only ever raised here, never
        // lowered.
        var max = 1;
        for (int i = 0; i < hole_Items.Count; i++)
        {
            if (hole_Items[i].item_Index >= max)
            {
                max = hole_Items[i].item_Index;
            }
        }

        if (ShopDataManager.GetInstance().CurMaxLevel < max)
        {
            ShopDataManager.GetInstance().CurMaxLevel = max;
        }

        print("最大等级 : " + max);
    }

    //获取合成区物体产生金币数
    public int getholeItemReward()
    {
        var reward = 0;
        for (int i = 0; i < hole_Items.Count; i++)
        {
            // Empty slots are skipped because ItemData(0) would read itemNames[-1]. A level-3 item
            // adds 2^3*2 = 16.
            if (hole_Items[i].item_Index != 0)
            {
                var data = new ItemData(hole_Items[i].item_Index);
                reward += (int) data.timeReward;
            }
        }

        return reward;
    }
}
