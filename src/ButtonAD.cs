using UnityEngine;

/// <summary>
/// Rewards that are paid for a rewarded video watched to the end. id 3: a free knife of the store
/// row's level (SaleItem.curClickIndex). id 4: the offline reward, doubled.
/// </summary>
public class ButtonAD : MonoBehaviour {

    public void OnClick(int id)
    {
        SDKManager.GetInstance().ShowRewardVideo(id.ToString(), (watched) =>
        {
            if (!watched)
            {
                return;
            }
            if (id == 3)
            {
                FindObjectOfType<SytheticManager>().BuyItem(SaleItem.curClickIndex, true);
            }
            else if (id == 4)
            {
                FindObjectOfType<offlineManager>().Collect(2);
            }
        });
    }
}
