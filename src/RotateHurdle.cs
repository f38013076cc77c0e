/*
 * Tips a hurdle when the player bumps it by tweening its local rotation linearly to a set angle
 * over the set duration, and can hide a shadow at the same time.
 */
using UnityEngine;
using DG.Tweening;

public class RotateHurdle : MonoBehaviour
{

    public Vector3 Rotation;
    public float Duration;

    public bool isShadowOFF;
    public GameObject shadow;

    public GameObject RotateGameObject;
    // Use this for initialization
    void Start()
    {
        // A BurnedTyre keeps the object assigned in the inspector; every other hurdle rotates
        // itself.
        if(gameObject.name != "BurnedTyre"){
            RotateGameObject = gameObject;
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            RotateGameObject.transform.DOLocalRotate(Rotation, Duration).SetEase(Ease.Linear);

            if (isShadowOFF)
            {
                shadow.SetActive(false);
            }
        }

    }

}
