/*
 * Sends one ad request through SDKManager at the lifecycle moment chosen by m_type. Every request
 * passes the same fixed first argument, m_ADIndex and an empty string. In UPDATE mode the request
 * repeats every m_ADTime seconds for as long as the component runs.
 */
using UnityEngine;

/// <summary>
/// 通过不同生命周期产生对应的广告
/// </summary>
public class LifeShowAD : MonoBehaviour
{
    [SerializeField] public LifeType m_type;         //生命周期类型，目前有限这几种
    [SerializeField] public float m_ADTime;          //间隔时间产生广告   这个目前只有Feed流上面 会有间隔时间
    [SerializeField] public int m_ADIndex;            // 广告类型       0：信息流，1：插屏，2：banner  默认可以不赋值，后台底层已赋值

    float CountTime;

    private void Awake()
    {
        // The countdown starts at the full interval, so the first UPDATE request comes after
        // m_ADTime seconds, not on the first frame. For example, 30 gives requests at about 30 s,
        // 60 s and so on. A value of zero or less sends a request every frame.
        CountTime = m_ADTime;
        if (m_type == LifeType.AWAKE)
        {
            SDKManager.GetInstance().AdShowRequest_Unity(2, m_ADIndex, "");  
        }
    }

    private void OnEnable()
    {
        if (m_type == LifeType.ONENABLE)
        {
            SDKManager.GetInstance().AdShowRequest_Unity(2, m_ADIndex, "");
        }
    }


    private void Start()
    {
        if (m_type == LifeType.START)
        {
            SDKManager.GetInstance().AdShowRequest_Unity(2, m_ADIndex, "");
        }
    }

    private void Update()
    {
        if (m_type == LifeType.UPDATE)
        {
            CountTime -= Time.deltaTime;
            if (CountTime <= 0)
            {
                //feed流
                SDKManager.GetInstance().AdShowRequest_Unity(2, m_ADIndex, "");
                // The timer is reset to the full interval rather than carried over, so any
                // overshoot from the last frame is dropped.
                CountTime = m_ADTime;
            }
        }
    }

    private void OnDisable()
    {
        if (m_type == LifeType.ONDISABLE)
        {
            SDKManager.GetInstance().AdShowRequest_Unity(2, m_ADIndex, "");
        }
    }

    private void OnDestroy()
    {
        if (m_type == LifeType.ONDESTROY)
        {
            SDKManager.GetInstance().AdShowRequest_Unity(2, m_ADIndex, "");
        }
    }
}
