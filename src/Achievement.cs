/*
 * Serializable asset data for one achievement: an ID that indexes the saved progress and state
 * arrays, and ordered tiers, each with a target value and coin and gem rewards.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewAchievement", menuName = "Achievement/default achievement")]
public class Achievement : ScriptableObject
{
    [SerializeField] private int id;
    [SerializeField] private Achive[] info;

    public int ID { get => id; protected set { } }
    public Achive[] Info { get => info; protected set { } }
}

[System.Serializable]
public class Achive
{
    public string Description;

    public int MaxValue;

    public int GemsReward;
    public int CoinsReward;
}
