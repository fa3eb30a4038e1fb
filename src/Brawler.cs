/*
 * Asset data for one brawler: its ID, name, portrait, price and rarity. AchievementManager counts
 * owned brawlers by Rare, and Roullete stores BrawlerID minus one as the save index.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewBrawler", menuName = "Brawlers/default brawler")]
public class Brawler : ScriptableObject
{
    [SerializeField] private int brawlerID; public int BrawlerID { get => brawlerID; protected set { } }
    [SerializeField] private string brawlerName; public string BrawlerName { get => brawlerName; protected set { } }
    [SerializeField] private Sprite brawlerSprite; public Sprite BrawlerSprite { get => brawlerSprite; protected set { } }
    [SerializeField] private int brawlerPrice; public int BrawlerPrice { get => brawlerPrice; protected set { } }
    [SerializeField] private Rarity rare; public Rarity Rare { get => rare; protected set { } }

    [System.Serializable]
    public enum Rarity
    {
        /// <summary>
        /// Starting has value 0, the slot that Box's tables label Common, and AchievementManager
        /// counts it into progress slot 0.
        /// </summary>
        Starting,
        Rare,
        SuperRare,
        Epic,
        Mythic,
        Legendary,
    }
}
