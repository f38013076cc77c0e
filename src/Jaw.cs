using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// The crane's jaw. It lifts in real time, since time is frozen right after MoveUp.
    /// </summary>
    public class Jaw : MonoBehaviour
    {
        public float Height;
        public float Duration;

        public void MoveUp()
        {
            transform.DOLocalMoveY(transform.localPosition.y + Height, Duration).SetUpdate(true);
        }
    }
}
