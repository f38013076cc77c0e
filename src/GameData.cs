/*
 * A Unity ScriptableObject asset that holds game statistics: a death total, an unlock flag,
 * progress, attempts and jumps for each of three areas, an ad-removal flag and a name. The
 * CreateAssetMenu attribute lets such an asset be created from the editor's asset menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class GameData : ScriptableObject
{
    /// <summary>
    /// Unity serializes public fields on its own, so SerializeField here and below does not change
    /// what is saved.
    /// </summary>
    [SerializeField]
    public int TotalDeath = 0;

    [SerializeField]
    public bool LivingRoomUnlocked = false;

    [SerializeField]
    public bool KitchenUnlocked = false;

    [SerializeField]
    public bool JunkYardUnlocked = false;

    /// <summary>
    /// Each area has its own progress, attempt and jump field; progress is a double, while attempts
    /// and jumps are floats.
    /// </summary>
    [SerializeField]
    public double LivingRoomProgress = 0.0;

    [SerializeField]
    public double KitchenProgress = 0.0;
    [SerializeField]
    public double JunkyardProgress = 0.0;

    [SerializeField]
    public float LivingRoomAttemps = 0;

    [SerializeField]
    public float KitchenAttemps = 0;
    [SerializeField]
    public float JunkyardAttemps = 0;

    [SerializeField]
    public float LivingRoomJumps = 0;

    [SerializeField]
    public float KitchenJumps = 0;
    [SerializeField]
    public float JunkyardJumps = 0;

    [SerializeField]
    public bool RemoveAds = false;

    [SerializeField]
    public string Name;
}
