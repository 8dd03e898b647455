using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 预加载scpts
/// </summary>
public class LoadScence : MonoBehaviour
{
    [SerializeField] private float WaitTime; //等待时间
    [SerializeField] private string ScenceName; //加载场景名

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Load());
    }

    /// <summary>
    /// Waits WaitTime seconds and then loads the named scene; a name not in the build fails at
    /// load.
    /// </summary>
    IEnumerator Load()
    {
        yield return new WaitForSeconds(WaitTime);
        SceneManager.LoadScene(ScenceName);
    }
}
