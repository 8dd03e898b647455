using UnityEngine;

/// <summary>
/// The player's coins, kept in PlayerPrefs under MoneyKey. A new player starts with 2400, the
/// price of the two level-1 knives that the tutorial's first two steps buy.
/// </summary>
public class Wallet
{
    const string MoneyKey = "MoneyKey";

    public int Money
    {
        get
        {
            return PlayerPrefs.GetInt(MoneyKey, 2400);
        }
        set
        {
            PlayerPrefs.SetInt(MoneyKey, value);
            PlayerPrefs.Save();
        }
    }
}
