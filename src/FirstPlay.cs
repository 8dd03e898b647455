/*
 * Shows the first-play tutorial panel. A PlayerPrefs integer holds the state: 1, also returned
 * when the key is missing, means the tutorial is pending, and 2 means it is done. Awake shows the
 * panel with its first mask or destroys the panel, Hole_Item swaps masks and counts clickTime as
 * the player merges, and OnComplete stores the done state and hides the panel.
 */
using UnityEngine;
using DG.Tweening;

public class FirstPlay : MonoBehaviour {

    const string FirstPlayKey = "FirstPlayKey";

    public bool bfirstPlay
    {
        get
        {
            print("bfirstPlay:" + (PlayerPrefs.GetInt(FirstPlayKey, 1) == 1));
            if (PlayerPrefs.GetInt(FirstPlayKey, 1) == 1)
            {
                return true;
            }
            return false;
        }

        set
        {
            if (value == false)
            {
                PlayerPrefs.SetInt(FirstPlayKey, 2);
                PlayerPrefs.Save();
            }
            else
            {
                PlayerPrefs.SetInt(FirstPlayKey, 1);
                PlayerPrefs.Save();
            }
        }
    }

    public int clickTime = 0;
    public GameObject FirstPlayPan;
    public GameObject mask1;
    public GameObject mask2;
    public GameObject mask3;
    public GameObject mask4;
    public GameObject mask5;
    public Animator animator;
    // Use this for initialization


    private void Awake()
    {
        if (bfirstPlay)
        {
            clickTime = 1;
            FirstPlayPan.SetActive(true);
            mask1.SetActive(true);
        }
        else
        {
            // The panel is destroyed only when the flag already reads 2, and Hole_Item touches
            // FirstPlayPan only while bfirstPlay is true.
            DestroyImmediate(FirstPlayPan);
        }
    }
    public void OnComplete()
    {
        bfirstPlay = false;
        this.FirstPlayPan.gameObject.SetActive(false);

    }
  
}
