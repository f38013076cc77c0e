/*
 * Declares fifteen levels, five tiers of three difficulties each, and two effect types.
 */
using UnityEngine;

public enum Level
{
    Level1Easy,Level1Intermediate,Level1Master,
    Level2Easy, Level2Intermediate, Level2Master,
    Level3Easy, Level3Intermediate, Level3Master,
    Level4Easy, Level4Intermediate, Level4Master,
    Level5Easy, Level5Intermediate, Level5Master
}

public enum EffectType
{
    CarMove,
    CarPandolum
}
