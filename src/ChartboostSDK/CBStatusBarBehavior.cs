/*
 * Lists three status-bar handling options as ordinal values zero to two.
 */
using UnityEngine;
 
namespace ChartboostSDK
{
    public enum CBStatusBarBehavior
    {
        Ignore,
        RespectButtons,
        Respect,
    };
}
