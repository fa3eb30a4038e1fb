/*
 * Counts pending achievement notifications and refreshes the saved progress values every frame.
 * Update shows the badge while the counter is above zero. It also rewrites the aValue slots, which
 * each AchievementController reads by its achievement ID: slots 0–5 hold owned brawlers per
 * rarity, 6 all owned brawlers, 7–11 opened boxes by kind, and 12–13 lifetime gems and coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementManager : MonoBehaviour
{
    public Notification notification;

    public GameObject notifyGM;
    public Text countAchive;
    private int notify;
    public Brawler[] brawlers;
    private void Update()
    {
        if (notify > 0)
        {
            notifyGM.SetActive(true);
            countAchive.text = notify.ToString();
        }
        else
        {
            notifyGM.SetActive(false);
        }

        // Passing all as true ignores the rarity argument, so slot 6 counts every owned brawler.
        DateSystem.save.aValue[0] = CheckBrawlers(Brawler.Rarity.Starting, false);
        DateSystem.save.aValue[1] = CheckBrawlers(Brawler.Rarity.Rare,     false);
        DateSystem.save.aValue[2] = CheckBrawlers(Brawler.Rarity.SuperRare,false);
        DateSystem.save.aValue[3] = CheckBrawlers(Brawler.Rarity.Epic,     false);
        DateSystem.save.aValue[4] = CheckBrawlers(Brawler.Rarity.Mythic,   false);
        DateSystem.save.aValue[5] = CheckBrawlers(Brawler.Rarity.Legendary,false);
        DateSystem.save.aValue[6] = CheckBrawlers(Brawler.Rarity.Starting, true);

        DateSystem.save.aValue[7]  = DateSystem.save.DefaultBoxes;
        DateSystem.save.aValue[8]  = DateSystem.save.BigBoxes;
        DateSystem.save.aValue[9]  = DateSystem.save.MegaBoxes;
        DateSystem.save.aValue[10] = DateSystem.save.AdsBoxes;
        DateSystem.save.aValue[11] = DateSystem.save.AllBoxes;

        DateSystem.save.aValue[12] = DateSystem.save.CollectedGems;
        DateSystem.save.aValue[13] = DateSystem.save.CollectedCoins;
    }
    private int CheckBrawlers(Brawler.Rarity rare, bool all)
    {
        int count = 0;

        for (int i = 0; i < brawlers.Length; i++)
        {
            // Save slot i and brawlers[i] must describe the same brawler. A brawler counts as
            // owned when its saved count is above zero. Example: saved counts {2,0,1} with
            // rarities Starting, Rare and Starting give 2 for Starting and 2 for all.
            if (DateSystem.save.brawlers[i] > 0)
            {
                if (!all)
                {
                    if (rare == brawlers[i].Rare)
                        count++;
                }
                else
                {
                    count++;
                }
            }
        }
        return count;
    }
    /// <summary>
    /// Уведомление ачивок 
    /// </summary>
    public void NotifyUser(string achiveDescription)
    {
        // Only the counter changes. Each AchievementController calls this once per Done tier and
        // calls HideNotify once per claim.
        notify++;
    }
    /// <summary>
    /// Осталавливаем уведомление 
    /// </summary>
    public void HideNotify()
    {
        notify--;
    }

}
