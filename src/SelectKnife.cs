/*
 * Lets the player page through knife levels and equip an unlocked one. curPreView is the level on
 * screen, while curSelect reads and writes the equipped level held by ShopDataManager. Last and
 * Next move the preview, Select commits it, and InitItem redraws the icon, name and button after
 * each change.
 */
using UnityEngine;
using UnityEngine.UI;


public class SelectKnife : MonoBehaviour {
    public Button button;
    public Image curImage;
    public Text curState;

    public Button last;
    public Button next;
    int curSelect
    {
        get
        {
            return ShopDataManager.GetInstance().CurSelect;
        }
        set
        {
            ShopDataManager.GetInstance().CurSelect = value;
        }
    }
    [SerializeField]
    int curPreView;

    private void Awake()
    {
        last.onClick.AddListener(() => { Last(); });
        next.onClick.AddListener(() => { Next(); });
        button.onClick.AddListener(() => { Select(); });
    }

    private void OnEnable()
    {
        // Each time the panel opens, the preview starts at the equipped level and shows it as
        // already selected.
        curPreView = curSelect;
        InitItem(true);
     
    }

    private void Update()
    {
        // Hiding the arrows at 1 and 36 keeps curPreView - 1 within the 36 entries of
        // ShopItemData.itemNames.
        if (curPreView == 36)
        {
            next.gameObject.SetActive(false);
        }
        else
        {
            next.gameObject.SetActive(true);
        }

        if (curPreView == 1)
        {
            last.gameObject.SetActive(false);
        }
        else
        {
            last.gameObject.SetActive(true);
        }
    }

    public void Select()
    {
        curSelect = curPreView;

        //更新显示
        FindObjectOfType<ShopDataManager>().changeKnife(curSelect);
        InitItem(true);
    }

    public void Next()
    {
        curPreView++;
        // The button reads as selected only when the preview lands back on the equipped level.
        if (curPreView == curSelect)
        {
            InitItem(true);
        }
        else
        {
            InitItem(false);
        }
    }

    public void Last()
    {
        curPreView--;
        if(curPreView == curSelect)
        {
            InitItem(true);
        }
        else
        {
            InitItem(false);
        }
    }


    void InitItem(bool select = true)
    {
        KnifeShopManager k = FindObjectOfType<KnifeShopManager>();
        // Levels start at 1, so curPreView - 1 indexes both the skin list and the name table.
        curImage.sprite = k.skins[curPreView - 1].Icon;

        curState.text = "Lv " + curPreView + " " + ShopItemData.itemNames[curPreView - 1];

        // Levels above the highest reached show a black silhouette and a disabled,
        // half-transparent button.
        if (curPreView > ShopDataManager.GetInstance().CurMaxLevel)
        {
            button.interactable = false;
            button.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            button.GetComponentInChildren<Text>().text = "未解锁";
            curImage.color = new Color(0, 0, 0, 1);
        }
        else
        {
            curImage.color = new Color(1, 1, 1, 1);
            button.interactable = true;
            button.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            button.GetComponentInChildren<Text>().text = "已解锁";
            if (select)
            {
                button.GetComponentInChildren<Text>().text = "已选择";
            }
            else
            {
                button.GetComponentInChildren<Text>().text = "选择";
            }
        }
    }

}
