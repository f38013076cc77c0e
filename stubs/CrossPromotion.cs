// Stand-in for the cross-promotion ad plug-in (an ad service, not rebuilt here): its catalogue
// counts as loaded once it starts, and its panel shows after the asked delay.
using System.Collections;
using UnityEngine;

public class CrossPromotion : MonoBehaviour
{
    public static CrossPromotion Instance;

    public bool IsDataLoaded;

    public GameObject Panel;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        IsDataLoaded = true;
    }

    public void ShowCrossPromotionalPanel(float delay)
    {
        StartCoroutine(ShowPanel(delay));
    }

    IEnumerator ShowPanel(float delay)
    {
        yield return new WaitForSecondsRealtime(delay);
        Panel.SetActive(true);
    }
}
