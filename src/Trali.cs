/*
 * Fades out and hides the trolley and burned tyre when they enter this trigger. It stops the
 * cutter and trolley sounds then, and on every game over.
 */
using UnityEngine;
using DG.Tweening;
using Assets.Scripts;

public class Trali : MonoBehaviour
{
  
    // Use this for initialization
    void Start()
    {
        EventManager.Instance.OnGameOver.AddListener(delegate (bool b)
        {
            AudioManager.instance.stopSFx(AudioManager.instance.CutterSource);
            AudioManager.instance.stopSFx(AudioManager.instance.TroliSource);
        });
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "trali")
        {
            // The material's alpha tweens to 0 over half a second, and the object is hidden only
            // when the tween completes.
            col.GetComponent<SpriteRenderer>().material.DOFade(0, 0.5f).OnComplete(() =>
            {
                col.gameObject.SetActive(false);
            });

            AudioManager.instance.stopSFx(AudioManager.instance.CutterSource);
            AudioManager.instance.stopSFx(AudioManager.instance.TroliSource);
        }

        if (col.gameObject.name == "BurnedTyre")
        {
            // The tyre's sprite sits on its first child, so that child's material is the one
            // faded.
            col.transform.GetChild(0).GetComponent<SpriteRenderer>().material.DOFade(0, 0.5f).OnComplete(() =>
            {
                col.gameObject.SetActive(false);
            });
        }
    }

}
