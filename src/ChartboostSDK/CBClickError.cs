/*
 * Lists four kinds of click failure as ordinal values zero to three.
 */
using UnityEngine;
 
namespace ChartboostSDK
{
    public enum CBClickError
    {
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal,
    };
}
