/*
 * Asset holding one shop bonus: its ID, name, icon, link, reward amount and whether the reward is
 * coins or gems. BonusCell reads it to fill its cell and to pay the reward out.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Shop/default bonus", fileName = "NewBonus")]
public class Bonus : ScriptableObject
{
    [Tooltip("Айди бонуса")]
    [SerializeField]
    int bonusID;

    [Tooltip("Айди бонуса")]
    [SerializeField]
    string bonusName;

    [Tooltip("Спрайт бонуса")]
    [SerializeField]
    Sprite spriteBonus;

    [Tooltip("Ссылка на страницу")]
    [SerializeField]
    string bonusURL;

    [Tooltip("Награда")]
    [SerializeField]
    int bonusCount;

    [Tooltip("Это монеты?")]
    [SerializeField]
    bool isCoins;

    /// <summary>
    /// The setters are empty, so assigning any of these properties changes nothing; the values come
    /// only from the serialized fields set in the inspector.
    /// </summary>
    public int BonusID { get { return bonusID; } protected set { } }

    public string BonusName { get { return bonusName; } protected set { } }

    public Sprite SpriteBonus { get { return spriteBonus; } protected set { } }

    public string BonusURL { get { return bonusURL; } protected set { } }

    public int BonusCount { get { return bonusCount; } protected set { } }

    public bool IsCoins { get { return isCoins; } protected set { } }
}
