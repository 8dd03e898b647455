using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a short message on its panel for showTime seconds. Only the panel is hidden, so this
/// object stays active and FindObjectOfType finds it again.
/// </summary>
public class TIP : MonoBehaviour {

    public GameObject panel;
    public Text message;
    public float showTime = 2;

    float hideTime;

    public void ShowMessage(string text)
    {
        message.text = text;
        hideTime = showTime;
        panel.SetActive(true);
    }

    private void Update()
    {
        if (panel.activeSelf)
        {
            hideTime -= Time.deltaTime;
            if (hideTime <= 0)
            {
                panel.SetActive(false);
            }
        }
    }
}
