using UnityEngine;
using Assets.Scripts;

/// <summary>
/// When the player leaves this collider it raises the z-depth effect, or its reset when isReset is
/// set.
/// </summary>
public class ZDepthPlayerEffect : MonoBehaviour
{

    public bool isReset;

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (!isReset)
            {
                EventManager.Instance.OnZDepthEffect.Invoke();
            }
            else
            {
                EventManager.Instance.OnResetZDepthEffect.Invoke();
            }
        }
    }

}
