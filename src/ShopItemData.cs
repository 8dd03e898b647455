/*
 * Display names of the 36 knife levels; level n uses itemNames[n - 1].
 */
using UnityEngine;


public class ShopItemData  {

    public static string[] itemNames = {"新手菜刀","高手菜刀","猪肉刀","网球拍","小弯刀","新手斧头",
        "盾之巨刃","猫王吉他","海克斯匕首","古月弯刀","秋水之刀","贴身宝剑","冰霜之刃","海王夜叉","海贼王刀",
        "重钝之刃","霜之哀伤","疯狂电锯","王之佩剑","光之刃","科技匕首","侠之键盘","骑士之剑","阔别大剑","星辰之剑","蝙蝠之斧",
        "科技之剑","死灵之剑","死神佩剑","骷髅扑克","花之巨刃","斩龙刀","荆棘长刀","龙骨战斧","大师之剑","终极之刃" };
}
