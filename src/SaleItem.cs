/*
 * Fills one entry of the knife buy list. Awake takes the entry's level from its place among its
 * siblings, and ItemSet fills the name, icon and price and wires the two buy buttons. OnEnable
 * runs each time the list is shown and picks the coin or video button and the icon tint from the
 * highest level reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaleItem : MonoBehaviour {

    public int curIndex;
    public ItemData itemData;

    public static int curClickIndex;

    public Text indexTxt;
    public Image image;
    public Text des;
    public Button coinBuy;
    public Button videoBuy;


    // Use this for initialization
    void Awake () {
        // The level is the entry's 1-based position under its parent, found by name, so the third
        // child gets level 3. If siblings share a name they all match and the last match wins.
        for (int i = 0; i < transform.parent.childCount; i++)
        {

            if (gameObject.name == transform.parent.GetChild(i).name)
            {
                ItemSet(i+1);
            }
        }
    }

    private void OnEnable()
    {
        // While the highest level is 3 or less, only level 1 can be bought with coins; every other
        // coin button is greyed out and disabled.
        if (ShopDataManager.GetInstance().CurMaxLevel <= 3)//默认前3个金币刀
        {
            if(curIndex == 1)
            {
                coinBuy.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                coinBuy.interactable = true;
            }
            else
            {
                coinBuy.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                coinBuy.interactable = false;
                if (curIndex >= ShopDataManager.GetInstance().CurMaxLevel)
                {
                    image.color = new Color(0, 0, 0, 1);
                }
                else
                {
                    image.color = new Color(1, 1, 1, 1);
                }
            }





            coinBuy.gameObject.SetActive(true);
            videoBuy.gameObject.SetActive(false);

        }
        else if (curIndex + 2 > ShopDataManager.GetInstance().CurMaxLevel)//前3个解锁位置刀
        {

            // With a highest level of 10, levels 9 and up get a greyed coin button here, level 8
            // gets the video button below, and level 7 and lower can be bought with coins.
            coinBuy.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            coinBuy.interactable = false;
            coinBuy.gameObject.SetActive(true);
            videoBuy.gameObject.SetActive(false);
        }
        else if (curIndex + 3 > ShopDataManager.GetInstance().CurMaxLevel)//超过三个解锁
        {
            coinBuy.gameObject.SetActive(false);
            videoBuy.gameObject.SetActive(true);

        }
        else
        {
            coinBuy.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            coinBuy.interactable = true;
            coinBuy.gameObject.SetActive(true);
            videoBuy.gameObject.SetActive(false);
        }


        // Levels above the highest reached show their icon as a black silhouette.
        if (curIndex > ShopDataManager.GetInstance().CurMaxLevel)
        {
          
            image.color = new Color(0, 0,0, 1);
        }
        else
        {
            image.color = new Color(1, 1,1, 1);
        }

    }

    public void ItemSet(int value)
    {
        curIndex = value;
        itemData = new ItemData(curIndex);

        indexTxt.text = curIndex.ToString();
        image.sprite = Resources.Load("knife " + curIndex.ToString() +" icon", typeof(Sprite)) as Sprite;
        des.text = itemData.itemName;

        ShopDataManager.CoinTxT((long)itemData.buyCoins, coinBuy.GetComponentInChildren<Text>());

        // Old listeners are removed so a second ItemSet call does not stack handlers; the lambdas
        // read curIndex at click time.
        coinBuy.onClick.RemoveAllListeners();
        coinBuy.onClick.AddListener(() => { FindObjectOfType<SytheticManager>().BuyItem(curIndex); });



        videoBuy.onClick.RemoveAllListeners();
        videoBuy.onClick.AddListener(() =>
        {
            // The ad starts only when the grid has a free place; the level is kept in the static
            // curClickIndex before OnClick(3) is called.
            if (FindObjectOfType<SytheticManager>().isHasSpaces())
            {
                curClickIndex = curIndex;
                FindObjectOfType<ButtonAD>().OnClick(3);
            }
            else
            {
                FindObjectOfType<TIP>().ShowMessage("没有多余空位");
            }
        });

    }
}
