/*
 * Holds no behaviour; its one field is static, so every instance shares it.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class CatController : MonoBehaviour
    {
        public static bool IsMouseTrapped;
    }
}
