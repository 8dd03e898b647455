/// <summary>
/// 生命周期类型: the lifecycle point at which LifeShowAD sends its advert request.
/// </summary>
public enum LifeType
{
    AWAKE,
    ONENABLE,
    START,
    UPDATE,
    ONDISABLE,
    ONDESTROY
}
