/*
 * Makes each grid slot a drop target for knife items and stores the knife level it holds under a
 * per-slot PlayerPrefs key, where 0 means empty. Start rebuilds the slot's knife from that stored
 * level. OnDrop handles a knife dropped on another knife or on a slot. Two knives of equal level
 * merge into one knife a level higher, different levels swap, and a knife dropped on an empty slot
 * moves there. After each of these the stored levels of both slots involved are rewritten. A merge
 * also plays a short effect, may raise the shop's highest level and advances the tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;//UGUI EventSystem 命名空间

public class Hole_Item : MonoBehaviour, IDropHandler{

    /// <summary>
    /// Appended to the shared key prefix to form this slot's PlayerPrefs key, so each slot needs
    /// its own value or two slots would read and write the same level.
    /// </summary>
    public int m_index;

    public int item_Index
    {
        get
        {
            // A missing key is written as 0 on first read, so a slot that was never filled reads
            // as empty.
            if (!PlayerPrefs.HasKey(SytheticKey.Hole_ItemIndex + m_index))
            {
                PlayerPrefs.SetInt(SytheticKey.Hole_ItemIndex + m_index, 0);
            }
            return PlayerPrefs.GetInt(SytheticKey.Hole_ItemIndex + m_index);
        }
        set
        {
            PlayerPrefs.SetInt(SytheticKey.Hole_ItemIndex + m_index, value);
            PlayerPrefs.Save();
        }
    }

    // Use this for initialization
    void Start () {
        OnDataRead();
    }

    public void OnDrop(PointerEventData eventData)
    {
        // pointerDrag is the knife being dragged, and the raycast hit is whatever lies under the
        // pointer: another knife or a slot. They are told apart below by a substring match on the
        // name, which still matches once Unity adds the (Clone) suffix to instantiated objects.
        GameObject dragItem = eventData.pointerDrag;
        GameObject dropItem = eventData.pointerCurrentRaycast.gameObject;
        Transform dragTf = dragItem.transform;
        if (dropItem.name.Contains("sy_item"))
        {
            Transform dropTf = dropItem.transform;
            // Equal levels merge: for two level-3 knives the drop knife becomes 4, its slot stores
            // 4 and the dragged knife's slot stores 0.
            if (dropTf.GetComponent<Sythetic_Item>().m_Index == dragTf.GetComponent<Sythetic_Item>().m_Index)
            {
                dropTf.GetComponent<Sythetic_Item>().m_Index += 1;
                dropTf.GetComponent<Sythetic_Item>().OnIndexChange();
                dropTf.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = dropTf.GetComponent<Sythetic_Item>().m_Index;
                // Kept hidden while the merge effect plays; CreatKnife shows it again after 0.4
                // seconds.
                dropTf.gameObject.SetActive(false);
                dragTf.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = 0;
                DestroyImmediate(dragTf.gameObject);
                StartCoroutine(CreatKnife(dropTf.GetComponent<Sythetic_Item>().m_Index, transform, dropTf.gameObject));
                // A merge past the highest level reached so far raises that maximum, sets the
                // equipped level to it and shows its skin through changeKnife, then calls
                // SytheticManager.BuyItemPointCount.
                if (dropTf.GetComponent<Sythetic_Item>().m_Index > ShopDataManager.GetInstance().CurMaxLevel)
                {
                    ShopDataManager.GetInstance().CurMaxLevel = dropTf.GetComponent<Sythetic_Item>().m_Index;
                    ShopDataManager.GetInstance().CurSelect = ShopDataManager.GetInstance().CurMaxLevel;
                    print("                //更新最大等级" + ShopDataManager.GetInstance().CurMaxLevel);
                    FindObjectOfType<ShopDataManager>().changeKnife();
                    FindObjectOfType<SytheticManager>().BuyItemPointCount();


                }

                // During the tutorial a merge moves it from the third mask to the fourth and
                // counts one more step in clickTime.
                FirstPlay f = FindObjectOfType<FirstPlay>();
                if(f.bfirstPlay)
                {
                    f.FirstPlayPan.SetActive(true);
                    f.mask3.SetActive(false);
                    f.mask4.SetActive(true);
                    f.clickTime++;
                }


            }
            else//位置交换
            {
                // Both knives are reparented before their stored parent fields are updated. The
                // second SetParent reads the drop knife's old parent from that field, so the fields
                // must stay stale until both SetParent calls are done.
                dropTf.SetParent(dragTf.GetComponent<Sythetic_Item>().parent);
                dragTf.SetParent(dropTf.GetComponent<Sythetic_Item>().parent);
                dropTf.GetComponent<Sythetic_Item>().parent = dropTf.parent;
                dragTf.GetComponent<Sythetic_Item>().parent = dragTf.parent;
                // Written only after both parent fields point at the new slots, so each slot
                // stores the level of the knife it now holds.
                dropTf.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = dropTf.GetComponent<Sythetic_Item>().m_Index;
                dragTf.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = dragTf.GetComponent<Sythetic_Item>().m_Index;

                dropTf.localPosition = Vector2.zero;
                dragTf.localPosition = Vector2.zero;
            }
        }
        else if (dropItem.name.Contains("Hole_item"))
        {
            // Dropped onto a slot rather than onto a knife. The slot's knife child, if it has one,
            // decides between move, merge and swap.
            Transform dropTf;
            if (dropItem.GetComponentInChildren<Sythetic_Item>())
            {
                dropTf = dropItem.GetComponentInChildren<Sythetic_Item>().transform;
            }
            else
            {
                dropTf = null;
            }

            if (dropTf == null)
            {
                // The old slot is cleared while the parent field still points at it. The field
                // changes only after SetParent, and only then does the new slot store the knife's
                // level.
                dragTf.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = 0;
                dragTf.SetParent(dropItem.transform);
                dragTf.localPosition = Vector3.zero;
                //修改下值
                dragTf.GetComponent<Sythetic_Item>().parent = dragTf.parent;
                dragTf.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = dragTf.GetComponent<Sythetic_Item>().m_Index;
            }
            else if (dropTf.GetComponent<Sythetic_Item>().m_Index == dragTf.GetComponent<Sythetic_Item>().m_Index)
            {

                // Same merge as for a drop onto a knife, with the same level update, effect,
                // highest-level check and tutorial step.
                dropTf.GetComponent<Sythetic_Item>().m_Index += 1;
                dropTf.GetComponent<Sythetic_Item>().OnIndexChange();
                dropTf.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = dropTf.GetComponent<Sythetic_Item>().m_Index;
                dropTf.gameObject.SetActive(false);
                dragTf.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = 0;
                DestroyImmediate(dragTf.gameObject);
                StartCoroutine(CreatKnife(dropTf.GetComponent<Sythetic_Item>().m_Index, transform, dropTf.gameObject));

                if (dropTf.GetComponent<Sythetic_Item>().m_Index > ShopDataManager.GetInstance().CurMaxLevel)
                {
                    ShopDataManager.GetInstance().CurMaxLevel = dropTf.GetComponent<Sythetic_Item>().m_Index;
                    ShopDataManager.GetInstance().CurSelect = ShopDataManager.GetInstance().CurMaxLevel;
                    print("                //更新最大等级" + ShopDataManager.GetInstance().CurMaxLevel);
                    FindObjectOfType<ShopDataManager>().changeKnife();
                    FindObjectOfType<SytheticManager>().BuyItemPointCount();

                }
                FirstPlay f = FindObjectOfType<FirstPlay>();
                if (f.bfirstPlay)
                {
                    f.FirstPlayPan.SetActive(true);
                    f.mask3.SetActive(false);
                    f.mask4.SetActive(true);
                    f.clickTime++;
                }
            }
            else
            {
                // Swap with a knife of a different level, in the same order as the swap above:
                // both SetParent calls come before either parent field changes.
                dropTf.SetParent(dragTf.GetComponent<Sythetic_Item>().parent);
                dragTf.SetParent(dropTf.GetComponent<Sythetic_Item>().parent);
                dropTf.GetComponent<Sythetic_Item>().parent = dropTf.parent;
                dragTf.GetComponent<Sythetic_Item>().parent = dragTf.parent;

                dropTf.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = dropTf.GetComponent<Sythetic_Item>().m_Index;
                dragTf.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = dragTf.GetComponent<Sythetic_Item>().m_Index;

                dropTf.localPosition = Vector2.zero;
                dragTf.localPosition = Vector2.zero;
            }
        }
    }

    /// <summary>
    /// Plays the merge effect for level value. The prefab is created under parent to take its
    /// position, then moved under the shop panel keeping its world position, and made last sibling
    /// so it draws on top. Both child images get skins[value - 1], since levels start at 1. After
    /// 0.4 seconds the effect is destroyed and activeObj is shown again.
    /// </summary>
    IEnumerator CreatKnife(int value,Transform parent,GameObject activeObj)
    {
        GameObject gb = Resources.Load("SyntheticKnifeAni", typeof(GameObject)) as GameObject;
        GameObject obj = Instantiate(gb, parent);
        obj.transform.localPosition = Vector2.zero;
        obj.transform.SetParent(GameObject.Find("UI/Shop/Knife Shop/ShopPan").transform);
        obj.transform.SetAsLastSibling();
        obj.transform.GetChild(0).GetComponent<Image>().sprite = FindObjectOfType<KnifeShopManager>().skins[value - 1].Icon;
        obj.transform.GetChild(1).GetComponent<Image>().sprite = FindObjectOfType<KnifeShopManager>().skins[value - 1].Icon;
        obj.SetActive(true);
        yield return new WaitForSeconds(0.4f);
        DestroyImmediate(obj);
        activeObj.SetActive(true);
    }

    void OnDataRead()
    {
        if (item_Index == 0)//不需要创建
        {
            return;
        }
        else
        {
            GameObject gb = Resources.Load("sy_item", typeof(GameObject)) as GameObject;
            // The knife is created as a child of this slot, centred, and given the stored level.
            GameObject obj = Instantiate(gb, transform);
            obj.transform.localPosition = Vector2.zero;
            obj.GetComponent<Sythetic_Item>().OnIndexChange(item_Index);
        }
    }
}
