/*
 * Shows one bonus in the shop and pays it out when tapped. Start copies the Bonus asset's count,
 * name and icon into the UI and picks the coin or gem sprite. It plays the finished animation if
 * the shared save already marks the bonus as used. Open opens the bonus link, credits the reward
 * to the save, marks the bonus used and shows a thank-you notice.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusCell : MonoBehaviour
{
    public Bonus informationBonus;
    public Notification notificationPanel;

    public Text countMoney, nameBonus;
    public Image spriteMoney, spriteIcon;
    public Animator myAnimator;
    /// <summary>
    /// Index 0 is shown for coin rewards and index 1 for gem rewards, so the array needs at least
    /// two sprites.
    /// </summary>
    public Sprite[] moneySprite;

    void Start()
    {
        countMoney.text = informationBonus.BonusCount.ToString();
        nameBonus.text = informationBonus.BonusName;
        spriteIcon.sprite = informationBonus.SpriteBonus;
        if (informationBonus.IsCoins)
            spriteMoney.sprite = moneySprite[0];
        else
            spriteMoney.sprite = moneySprite[1];
        // BonusID is used directly as the index into the 21-slot bonuses array; any nonzero entry
        // counts as claimed, and Open writes 1.
        if (DateSystem.save.bonuses[informationBonus.BonusID] != 0)
            myAnimator.Play("Complete");
    }

    //Открытия страницы ВК
    public void Open()
    {
        string bonusURL = informationBonus.BonusURL;
        bool isCoin = informationBonus.IsCoins;
        int bonusCount = informationBonus.BonusCount;
        Application.OpenURL(bonusURL);
        if (isCoin)
        {
            DateSystem.save.coins += bonusCount;
            DateSystem.save.CollectedCoins += bonusCount;
        }
        else
        {
            DateSystem.save.gems += bonusCount;
            DateSystem.save.CollectedGems += bonusCount;
        }
        DateSystem.save.bonuses[informationBonus.BonusID] = 1;
        myAnimator.SetTrigger("Done");
        notificationPanel.NotificationOn("Thanks for " + informationBonus.BonusName);
    }
}
