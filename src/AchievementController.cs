/*
 * Drives one achievement's UI row from saved progress. Start caches the last tier index and calls
 * LoadAchive, which picks the first unclaimed tier and fills the texts and slider through
 * GetAcihive. Each frame, Update reads the progress value that AchievementManager writes into the
 * save. When the current tier's MaxValue is reached, it marks that tier Done and enables the claim
 * button. Claiming runs GetReward, which pays the tier and lowers the manager's badge count.
 * UpgradeLevelAchive then marks the tier Given and moves on to the next tier, or finishes the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementController : MonoBehaviour
{
    public AchievementManager manager;

    public Slider progress;

    public Text achiveName;
    public Text progressText;
    public Achievement achiveSO;

    public Animator[] points;
    public GameObject[] pointsGM;

    [Header("Price")]
    public GameObject gemsObject;
    public GameObject coinsObject;
    public Text coinsText;
    public Text gemsText;

    [Header("Button")]
    public Button bttn;
    public GameObject bttnGM;
    public Text buttnText;

    private Animator myAnimator;
    private int achiveID;
    private int lastTier;
    private int currAch;

    private int currValue;
    private bool notify;
    private MainController controller;

    /// <summary>
    /// Инициализация
    /// </summary>
    public void Start()
    {
        myAnimator = GetComponent<Animator>();
        achiveID = achiveSO.ID;
        // This holds the index of the last tier, not the tier count, so loops and lookups below
        // use it inclusively.
        lastTier = achiveSO.Info.Length - 1;

        LoadAchive();
    }
    public void Update()
    {
        currValue = DateSystem.save.aValue[achiveID];
        progress.value = currValue;

        // Until the final tier's target is reached, the raw value is shown against the current
        // tier. After that, the shown value is capped at the final target. Example: with targets
        // 5, 10 and 20, a value of 7 on tier 1 shows "7/10", and a value of 25 on tier 2 shows
        // "20/20".
        if (currValue < achiveSO.Info[lastTier].MaxValue)
        {
            progressText.text = currValue + "/" + achiveSO.Info[currAch].MaxValue;
        }
        else
            progressText.text = achiveSO.Info[lastTier].MaxValue + "/" + achiveSO.Info[currAch].MaxValue;

        // A tier is promoted to Done only if it is not already Given, so a claimed tier never
        // becomes claimable again.
        if (currValue >= achiveSO.Info[currAch].MaxValue && DateSystem.save.achive[achiveID].state[currAch] != AState.Given)
        {
            DateSystem.save.achive[achiveID].state[currAch] = AState.Done;
        }

        if (DateSystem.save.achive[achiveID].state[currAch] == AState.Done)
        {
            bttn.interactable = true;

            // notify makes the manager's counter rise once per Done tier instead of once per
            // frame; GetReward clears it again.
            if (!notify)
            {
                manager.NotifyUser(achiveSO.Info[currAch].Description);
                notify = true;
            }
        }
        else
            bttn.interactable = false;
    }
    /// <summary>
    /// Вывод данных ачивки на экран
    /// </summary>
    public void GetAcihive()  // Получить достижения, вставить в экран
    {
        progress.maxValue = achiveSO.Info[currAch].MaxValue;
        coinsText.text = achiveSO.Info[currAch].CoinsReward.ToString();
        gemsText.text = achiveSO.Info[currAch].GemsReward.ToString();
        achiveName.text = achiveSO.Info[currAch].Description;

        if (achiveSO.Info[currAch].GemsReward <= 0)
            gemsObject.SetActive(false);
        else
            gemsObject.SetActive(true);

        if (achiveSO.Info[currAch].CoinsReward <= 0)
            coinsObject.SetActive(false);
        else

            coinsObject.SetActive(true);
    }
    /// <summary>
    /// Загружаем информацию об ачивке
    /// </summary>
    public void LoadAchive()//Загрузка ачивок
    {
        for (int i = 0; i <= lastTier; i++)
        {
            pointsGM[i].SetActive(true);
        }

        // The first non-Given state among the tiers becomes current. Each Given tier passed on the
        // way plays its Complete animation.
        for (int i = 0; i <= lastTier; i++)
        {
            if (DateSystem.save.achive[achiveID].state[i] != AState.Given)
            {
                currAch = i;
                break;
            }
            else
            {
                points[i].SetTrigger("Complete");
            }
        }

        // If the last tier is already claimed, the row shows as finished and the button is hidden.
        // currAch stays on the last tier, so the texts still index a valid entry.
        if (DateSystem.save.achive[achiveID].state[lastTier] == AState.Given)
        {
            myAnimator.SetTrigger("Done");
            bttnGM.SetActive(false);
            currAch = lastTier;
        }

        GetAcihive();
    }
    /// <summary>
    /// Улучшаем ачивку
    /// </summary>
    public void UpgradeLevelAchive()  // Улучшить достижение
    {
        // The state is written before currAch moves, so the save records the tier that was just
        // paid.
        DateSystem.save.achive[achiveID].state[currAch] = AState.Given;

        points[currAch].SetTrigger("Complete");

        if (DateSystem.save.achive[achiveID].state[lastTier] == AState.Given)
        {
            myAnimator.SetTrigger("Done");
            bttnGM.SetActive(false);
            currAch = lastTier;
        }
        else
        {
            // Otherwise the next tier becomes current, and its texts and slider maximum are
            // refreshed.
            currAch++;
            GetAcihive();
        }
    }
    /// <summary>
    /// Забираем прайс
    /// </summary>
    public void GetReward()
    {
        // This reset lets the next tier notify again; HideNotify undoes the count that NotifyUser
        // added for this tier.
        notify = false;
        manager.HideNotify();

        // Rewards go both to the spendable balances and to the lifetime totals, which
        // AchievementManager copies into progress slots 12 and 13.
        DateSystem.save.gems += achiveSO.Info[currAch].GemsReward;
        DateSystem.save.coins += achiveSO.Info[currAch].CoinsReward;
        DateSystem.save.CollectedGems += achiveSO.Info[currAch].GemsReward;
        DateSystem.save.CollectedCoins += achiveSO.Info[currAch].CoinsReward;

        UpgradeLevelAchive();
    }
}
