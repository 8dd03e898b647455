/*
 * Pays coins for time spent away. When the app regains focus outside the tutorial,
 * TimeCount.OnTimeCount with a 60-second argument returns a flag and a second count. If the flag
 * is set, a reward is computed and shown on the panel; otherwise the time is saved again. Losing
 * focus, being destroyed or collecting also saves the time.
 */
using UnityEngine;
using UnityEngine.UI;
public class offlineManager : MonoBehaviour {

    [SerializeField]
    SytheticManager sytheticManager;

    public Text offTxt;
    public Button collect;
    public Button collectx2;
    public GameObject CurPanel;

    public static long reward;
    // Use this for initialization
    void Start () {
        collect.onClick.AddListener(() => { Collect(1); });
        collectx2.onClick.AddListener(() => { FindObjectOfType<ButtonAD>().OnClick(4); });
    }

    private void OnDestroy()
    {
        TimeCount.TimeSave(ShopKey.offlineRewardKey);
    }

    public void Collect(int value)
    {
        // value multiplies the stored reward; the plain collect button passes 1.
        Singleton<Wallet>.Instance.Money = Singleton<Wallet>.Instance.Money + (int)reward * value;
        TimeCount.TimeSave(ShopKey.offlineRewardKey);
        CurPanel.gameObject.SetActive(false);
    }

    private void OnApplicationFocus(bool focus)
    {
        if(focus)
        {
            if(FindObjectOfType<FirstPlay>().bfirstPlay)
            {
                return;
            }

            sytheticManager.gethole_Items();
            if (TimeCount.OnTimeCount(ShopKey.offlineRewardKey, 60f).Item1)
            {
                long second = TimeCount.OnTimeCount(ShopKey.offlineRewardKey, 60f).Item2;

                ItemData itemData = new ItemData(1);
                // The second count is divided by the level-1 timeCreatRewardDefaut, multiplied by
                // the grid's reward and cut to 20 percent. For example, 600 seconds with a value
                // of 5 and a grid reward of 10 give 120 * 10 * 20 / 100 = 240.
                reward = (long)(second / itemData.timeCreatRewardDefaut) * sytheticManager.getholeItemReward() * 20 / 100;
                ShopDataManager.CoinTxT(reward, offTxt);
                print("时间" + second + "单位收益" + sytheticManager.getholeItemReward() + "总收益" + reward);
                CurPanel.gameObject.SetActive(true);
            }
            else
            {
                CurPanel.gameObject.SetActive(false);
                TimeCount.TimeSave(ShopKey.offlineRewardKey);
            }

        }
        else
        {
            CurPanel.gameObject.SetActive(false);
            TimeCount.TimeSave(ShopKey.offlineRewardKey);
        }
    }
}
