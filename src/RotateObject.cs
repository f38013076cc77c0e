/*
 * Spins the target without end: every 2 seconds it adds Rotation again, because the loops are
 * incremental.
 */
using DG.Tweening;
using UnityEngine;

public class RotateObject : MonoBehaviour
{

    public GameObject RotateGameObject;
    public float Speed;
    public Vector3 Rotation;

    void Start()
    {

        RotateGameObject.transform.DORotate(Rotation, 2).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);

    }


}
