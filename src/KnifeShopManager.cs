using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One knife skin; skins are indexed by level minus 1.
/// </summary>
[System.Serializable]
public class KnifeSkin
{
    public Sprite Icon;
}

/// <summary>
/// Holds the 36 knife skins, one a level, and shows the chosen one on the player's knife.
/// </summary>
public class KnifeShopManager : MonoBehaviour {

    public KnifeSkin[] skins;
    public Image playerKnifePos;

    public void SelectSkin(KnifeSkin skin, Image pos)
    {
        pos.sprite = skin.Icon;
    }
}
