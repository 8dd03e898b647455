/*
 * Serves the shop's shared values. Coins come from the Wallet singleton, while the multiplier,
 * speed, highest level reached and equipped level are kept in PlayerPrefs, so every instance reads
 * the same stored values. Static CoinTxT turns coin amounts into short text with unit suffixes.
 * Each frame the component draws the equipped knife's icon and name in its knifeBack child, and it
 * toggles the SDK banner with its own enabled state.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShopDataManager : MonoBehaviour {

    static ShopDataManager instance;

    /// <summary>
    /// Creates and caches an instance the first time one is asked for. The values it serves live in
    /// PlayerPrefs or the wallet, not in its fields.
    /// </summary>
    public static ShopDataManager GetInstance()
    {
        if (ReferenceEquals(instance, null))
        {
            instance = new ShopDataManager();
        }
        return instance;
    }

    public int CurCoins
    {
        get
        {
            return Singleton<Wallet>.Instance.Money;

        }
        set
        {
            Singleton<Wallet>.Instance.Money = value;
        }
    }

    public float CurMulti
    {
        get
        {
            // A missing key is written as 1 on first read, so the multiplier starts at 1; the
            // setters here do not call PlayerPrefs.Save.
            if (!PlayerPrefs.HasKey(ShopKey.CurMultiKey))
            {
                PlayerPrefs.SetFloat(ShopKey.CurMultiKey, 1);
            }
            return PlayerPrefs.GetFloat(ShopKey.CurMultiKey);

        }
        set
        {
            PlayerPrefs.SetFloat(ShopKey.CurMultiKey, value);
        }
    }

    public float CurSpeed
    {
        get
        {
            if (!PlayerPrefs.HasKey(ShopKey.CurSpeedKey))
            {
                PlayerPrefs.SetFloat(ShopKey.CurSpeedKey, 1);
            }
            return PlayerPrefs.GetFloat(ShopKey.CurSpeedKey);

        }
        set
        {
            PlayerPrefs.SetFloat(ShopKey.CurSpeedKey, value);
        }
    }

    public int CurMaxLevel
    {
        get
        {
            // Written as 1 the same way, so a fresh save has only level 1 unlocked.
            if (!PlayerPrefs.HasKey(ShopKey.CurMaxLevelKey))
            {
                PlayerPrefs.SetInt(ShopKey.CurMaxLevelKey, 1);
            }
            return PlayerPrefs.GetInt(ShopKey.CurMaxLevelKey);

        }
        set
        {
            PlayerPrefs.SetInt(ShopKey.CurMaxLevelKey, value);
        }
    }

    public int CurSelect
    {
        get
        {
            // Unlike the keys above, a missing key is not written here; level 1 is simply
            // returned.
            return PlayerPrefs.GetInt(ShopKey.CurCurSelectKey, 1);//默认第一个

        }
        set
        {
            PlayerPrefs.SetInt(ShopKey.CurCurSelectKey, value);
        }
    }

    public void changeKnife()
    {
        KnifeShopManager k = FindObjectOfType<KnifeShopManager>();
        // Levels start at 1, so the skin list index is one less: level 5 shows skins[4].
        k.SelectSkin(k.skins[CurMaxLevel- 1], k.playerKnifePos);
    }

    public void changeKnife(int value)
    {
        KnifeShopManager k = FindObjectOfType<KnifeShopManager>();
        // Same as above but for a given level, such as the one SelectKnife commits.
        k.SelectSkin(k.skins[value - 1], k.playerKnifePos);
    }

    public void TestAddCoins()
    {
        // Goes through CurCoins, so the 5000 coins are added straight to the wallet.
        this.CurCoins += 5000;
    }

    //转换并显示
    public static void CoinTxT(long value,Text m_text)
    {
        // Shortens an amount by its digit count. The first one to three digits stay before the
        // point, the next two follow it without rounding, and a suffix marks the group. For 12345
        // (5 digits) the text is 12.34k, and for 1234567 (7 digits) it is 1.23m.
        string txtValue = value.ToString();
        if (value <= 1000000000000000L)
        {
            // There is no return here, but no later length check can match, so the plain number
            // stays.
            if (txtValue.Length <= 3)
            {
                m_text.text = txtValue;
            }
            #region  3 k
            if (txtValue.Length == 4)
            {
                m_text.text = txtValue.Substring(0, 1) + "." + txtValue.Substring(1, 2) + "k";
                return;
            }
            if (txtValue.Length == 5)
            {
                m_text.text = txtValue.Substring(0, 2) + "." + txtValue.Substring(2, 2) + "k";
                return;
            }
            if (txtValue.Length == 6)
            {
                m_text.text = txtValue.Substring(0, 3) + "." + txtValue.Substring(3, 2) + "k";
                return;
            }
            #endregion
            #region
            if (txtValue.Length == 7)
            {
                m_text.text = txtValue.Substring(0, 1) + "." + txtValue.Substring(1, 2) + "m";
                return;
            }
            if (txtValue.Length == 8)
            {
                m_text.text = txtValue.Substring(0, 2) + "." + txtValue.Substring(2, 2) + "m";
                return;
            }
            if (txtValue.Length == 9)
            {
                m_text.text = txtValue.Substring(0, 3) + "." + txtValue.Substring(3, 2) + "m";
                return;
            }
            #endregion
            #region
            if (txtValue.Length == 10)
            {
                m_text.text = txtValue.Substring(0, 1) + "." + txtValue.Substring(1, 2) + "b";
                return;
            }
            if (txtValue.Length == 11)
            {
                m_text.text = txtValue.Substring(0, 2) + "." + txtValue.Substring(2, 2) + "b";
                return;
            }
            if (txtValue.Length == 12)
            {
                m_text.text = txtValue.Substring(0, 3) + "." + txtValue.Substring(3, 2) + "b";
                return;
            }
            #endregion
            #region
            // From 13 to 15 digits the suffix is an upper-case M, distinct from the lower-case m
            // used for 7 to 9 digits.
            if (txtValue.Length == 13)
            {
                m_text.text = txtValue.Substring(0, 1) + "." + txtValue.Substring(1, 2) + "M";
                return;
            }
            if (txtValue.Length == 14)
            {
                m_text.text = txtValue.Substring(0, 2) + "." + txtValue.Substring(2, 2) + "M";
                return;
            }
            if (txtValue.Length == 15)
            {
                m_text.text = txtValue.Substring(0, 3) + "." + txtValue.Substring(3, 2) + "M";
                return;
            }
            #endregion
        }
        else
        {
            // Larger amounts go through a decimal string whose digits match txtValue's for an
            // integer. The pattern continues with G for 16 to 18 digits, then T, T1 and T2 for
            // each further three digits, so 1234567890123456 (16 digits) becomes 1.23G.
            if (value < System.Math.Pow(10, 29))
            {
                string decimalTxt = ChangeToDecimal(value.ToString()).ToString();
                if (decimalTxt.Length <= 29)
                {
                    if (decimalTxt.Length == 16)
                    {
                        m_text.text = decimalTxt.Substring(0, 1) + "." + txtValue.Substring(1, 2) + "G";
                        return;
                    }
                    if (decimalTxt.Length == 17)
                    {
                        m_text.text = decimalTxt.Substring(0, 2) + "." + txtValue.Substring(2, 2) + "G";
                        return;
                    }
                    if (decimalTxt.Length == 18)
                    {
                        m_text.text = decimalTxt.Substring(0, 3) + "." + txtValue.Substring(3, 2) + "G";
                        return;
                    }
                    #region
                    if (decimalTxt.Length == 19)
                    {
                        m_text.text = decimalTxt.Substring(0, 1) + "." + txtValue.Substring(1, 2) + "T";
                        return;
                    }
                    if (decimalTxt.Length == 20)
                    {
                        m_text.text = decimalTxt.Substring(0, 2) + "." + txtValue.Substring(2, 2) + "T";
                        return;
                    }
                    if (decimalTxt.Length == 21)
                    {
                        m_text.text = decimalTxt.Substring(0, 3) + "." + txtValue.Substring(3, 2) + "T";
                        return;
                    }
                    #endregion
                    #region
                    if (decimalTxt.Length == 22)
                    {
                        m_text.text = decimalTxt.Substring(0, 1) + "." + txtValue.Substring(1, 2) + "T1";
                        return;
                    }
                    if (decimalTxt.Length == 23)
                    {
                        m_text.text = decimalTxt.Substring(0, 2) + "." + txtValue.Substring(2, 2) + "T1";
                        return;
                    }
                    if (decimalTxt.Length == 24)
                    {
                        m_text.text = decimalTxt.Substring(0, 3) + "." + txtValue.Substring(3, 2) + "T1";
                        return;
                    }
                    #endregion
                    #region
                    if (decimalTxt.Length == 25)
                    {
                        m_text.text = decimalTxt.Substring(0, 1) + "." + txtValue.Substring(1, 2) + "T2";
                        return;
                    }
                    if (decimalTxt.Length == 26)
                    {
                        m_text.text = decimalTxt.Substring(0, 2) + "." + txtValue.Substring(2, 2) + "T2";
                        return;
                    }
                    if (decimalTxt.Length == 27)
                    {
                        m_text.text = decimalTxt.Substring(0, 3) + "." + txtValue.Substring(3, 2) + "T2";
                        return;
                    }
                    #endregion
                }
            }
            else
            {
                m_text.text = "***";
            }
        }
    }
    /// <summary>
    /// Parses the number text as a decimal, accepting exponent form when it contains E, and rounds
    /// it to four decimal places.
    /// </summary>
    static decimal ChangeToDecimal(string strData)
    {
        decimal d;
        if (strData.Contains("E"))
        {
            d = decimal.Parse(strData, System.Globalization.NumberStyles.Float);
        }
        else {
            d = System.Convert.ToDecimal(strData);
        }

        return decimal.Round(d,4);
    }

    private void Update()
    {
       

        // Redrawn every frame from CurSelect, so the knife shown here follows a change made
        // anywhere without a callback. Level n uses index n - 1 in both the skin list and the name
        // table.
        transform.Find("knifeBack").GetChild(0).GetComponent<Image>().sprite = FindObjectOfType<KnifeShopManager>().skins[CurSelect - 1].Icon;
        transform.Find("knifeBack").GetChild(1).GetComponent<Text>().text = "Lv " + CurSelect + " " + ShopItemData.itemNames[CurSelect - 1];
    }

    private void OnEnable()
    {
        // Passes false to the banner controller while this object is active and true once it is
        // disabled, so the two calls pair with the shop's visibility.
        SDKManager.GetInstance().BannerController(false);
    }

    private void OnDisable()
    {
        SDKManager.GetInstance().BannerController(true);
    }
}
