/*
 * Asset data describing a purchasable box and the tables its roulette draws from. OpenBox reads
 * the price, currency, coin range and name. Roullete reads the chance table and the brawler lists
 * per rarity. The six rarity slots share one order, 0 Common to 5 Legendary, which matches the
 * indices RandomRarity returns.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="NewBox", menuName ="Box/default box")]
public class Box : ScriptableObject
{
    [Tooltip("Название бокса")]      [SerializeField] private string boxname;       public string BoxName       { get => boxname;       protected set { } }
    [Tooltip("Спрайт бокса")]        [SerializeField] private Sprite boxSprite;     public Sprite BoxSprite     { get => boxSprite;     protected set { } }
    [Tooltip("Цена бокса")]          [SerializeField] private int priceBox;          public int PriceBox         { get => priceBox;      protected set { } }
    /// <summary>
    /// True charges the box in coins; false charges it in gems.
    /// </summary>
    [Tooltip("Цена в монетах?")]     [SerializeField] private bool isCoins;          public bool IsCoins         { get => isCoins;       protected set { } }
    /// <summary>
    /// The coin range is passed to integer Random.Range, so MaxCoins itself is never rolled.
    /// </summary>
    [Tooltip("Минимальное количество монет")]   [SerializeField] private int minCoins; public int MinCoins       { get => minCoins;      protected set { } }
    [Tooltip("Максимально количество монет")]   [SerializeField] private int maxCoins; public int MaxCoins       { get => maxCoins;      protected set { } }
    /// <summary>
    /// Percent weights for RandomRarity; both roulette strips draw from this table.
    /// </summary>
    [Tooltip("Шансы")]               [SerializeField] private ChancesBox chances;    public ChancesBox Chances   { get => chances;       protected set { } }
    [Tooltip("Шансы")]               [SerializeField] private ChancesBox chancesCoefficient;    public ChancesBox ChancesCoefficient   { get => chancesCoefficient;       protected set { } }
    /// <summary>
    /// Each rarity list must be non-empty while its chance is above zero, because a random element
    /// is picked from it.
    /// </summary>
    [Tooltip("Спрайты бравлеров")]   [SerializeField] private iBrawlers ibrawlers; public iBrawlers infoBrawlers  { get => ibrawlers;    protected set { } }

}

[System.Serializable]
public class ChancesBox
{
    public float Common;    //0
    public float Rare;      //1
    public float SuperRare; //2
    public float Epic;      //3
    public float Mythic;    //4
    public float Legendary; //5
}
[System.Serializable]
public class iBrawlers
{
    public Brawler[] Common;    //0
    public Brawler[] Rare;      //1
    public Brawler[] SuperRare; //2
    public Brawler[] Epic;      //3
    public Brawler[] Mythic;    //4
    public Brawler[] Legendary; //5
}
[System.Serializable]
public class CoefficientSprites
{
    /// <summary>
    /// Sprite names must parse as integers, because Roullete reads the dropped multiplier from
    /// them.
    /// </summary>
    public Sprite[] Common;    //0
    public Sprite[] Rare;      //1
    public Sprite[] SuperRare; //2
    public Sprite[] Epic;      //3
    public Sprite[] Mythic;    //4
    public Sprite[] Legendary; //5
}
