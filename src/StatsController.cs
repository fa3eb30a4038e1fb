/*
 * Shows the player's statistics: boxes opened by kind, plus the all-time gems and coins collected.
 * Every frame, each of the six counters runs the same routine. A zero save value is printed
 * directly. Otherwise, while the shown value differs from the saved one, Lerp moves it towards the
 * saved value with an ease factor that grows by 1 per second. Once that factor passes 1 the
 * counter snaps to the exact value and the factor resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsController : MonoBehaviour
{
    [Header("Stats")]
    public Text AllBoxes;
    public Text DefaultBoxes;
    public Text BigBoxes;
    public Text MegaBoxes;
    public Text CollectedGems;
    public Text CollectedCoins;

    /// <summary>
    /// Values currently on screen; they start at 0, so the first frames count up from zero to the
    /// saved figures.
    /// </summary>
    int countAllBoxes, countDefaultBoxes, countBigBoxes, countMegaBoxes, countCollectedGems, countCollectedCoins;

    /// <summary>
    /// Ease factors, one per counter. Each is reset only after a snap, so an ease that reaches its
    /// target early leaves the factor where it stopped for the next change.
    /// </summary>
    float t_AllBoxes, t_DefaultBoxes, t_BigBoxes, t_MegaBoxes, t_CollectedGems, t_CollectedCoins;

    void Update()
    {
        //Обновление Statistic
        if (DateSystem.save.AllBoxes != 0)
        {
            if (countAllBoxes != DateSystem.save.AllBoxes)
            {
                // Example: shown 0, saved 300 and a factor of 0.5 give 150 this frame. The next
                // frame, with a factor of about 0.52, gives about 227, and the count snaps to 300
                // once the factor passes 1.
                countAllBoxes = (int)Mathf.Lerp(countAllBoxes, DateSystem.save.AllBoxes, t_AllBoxes);
                // At a rate of 1 an ease lasts up to one second, slower than the rate of 5 used
                // for the currency counters in ResourcesController.
                t_AllBoxes += 1 * Time.deltaTime;
                if (t_AllBoxes > 1)
                {
                    countAllBoxes = DateSystem.save.AllBoxes;
                    t_AllBoxes = 0;
                }
                AllBoxes.text = countAllBoxes.ToString();
            }
        }
        else
        {
            // Zero is shown as it is, but countAllBoxes keeps its old value, so a later nonzero
            // total eases from the last number shown.
            AllBoxes.text = DateSystem.save.AllBoxes.ToString();
        }
        //Обновление DefaultBoxes
        if (DateSystem.save.DefaultBoxes != 0)
        {
            if (countDefaultBoxes != DateSystem.save.DefaultBoxes)
            {
                countDefaultBoxes = (int)Mathf.Lerp(countDefaultBoxes, DateSystem.save.DefaultBoxes, t_DefaultBoxes);
                t_DefaultBoxes += 1 * Time.deltaTime;
                if (t_DefaultBoxes > 1)
                {
                    countDefaultBoxes = DateSystem.save.DefaultBoxes;
                    t_DefaultBoxes = 0;
                }
                DefaultBoxes.text = countDefaultBoxes.ToString();
            }
        }
        else
        {
            DefaultBoxes.text = DateSystem.save.DefaultBoxes.ToString();
        }

        //Обновление BigBoxes
        if (DateSystem.save.BigBoxes != 0)
        {
            if (countBigBoxes != DateSystem.save.BigBoxes)
            {
                countBigBoxes = (int)Mathf.Lerp(countBigBoxes, DateSystem.save.BigBoxes, t_BigBoxes);
                t_BigBoxes += 1 * Time.deltaTime;
                if (t_BigBoxes > 1)
                {
                    countBigBoxes = DateSystem.save.BigBoxes;
                    t_BigBoxes = 0;
                }
                BigBoxes.text = countBigBoxes.ToString();
            }
        }
        else
        {
            BigBoxes.text = DateSystem.save.BigBoxes.ToString();
        }
        //Обновление MegaBoxes
        if (DateSystem.save.MegaBoxes != 0)
        {
            if (countMegaBoxes != DateSystem.save.MegaBoxes)
            {
                countMegaBoxes = (int)Mathf.Lerp(countMegaBoxes, DateSystem.save.MegaBoxes, t_MegaBoxes);
                t_MegaBoxes += 1 * Time.deltaTime;
                if (t_MegaBoxes > 1)
                {
                    countMegaBoxes = DateSystem.save.MegaBoxes;
                    t_MegaBoxes = 0;
                }
                MegaBoxes.text = countMegaBoxes.ToString();
            }
        }
        else
        {
            MegaBoxes.text = DateSystem.save.MegaBoxes.ToString();
        }
        //Обновление CollectedGems
        if (DateSystem.save.CollectedGems != 0)
        {
            if (countCollectedGems != DateSystem.save.CollectedGems)
            {
                countCollectedGems = (int)Mathf.Lerp(countCollectedGems, DateSystem.save.CollectedGems, t_CollectedGems);
                t_CollectedGems += 1 * Time.deltaTime;
                if (t_CollectedGems > 1)
                {
                    countCollectedGems = DateSystem.save.CollectedGems;
                    t_CollectedGems = 0;
                }
                CollectedGems.text = countCollectedGems.ToString();
            }
        }
        else
        {
            CollectedGems.text = DateSystem.save.CollectedGems.ToString();
        }
        //Обновление CollectedCoins
        if (DateSystem.save.CollectedCoins != 0)
        {
            if (countCollectedCoins != DateSystem.save.CollectedCoins)
            {
                // CollectedCoins rises by 3 every second while ResourcesController runs, so this
                // counter eases almost continuously.
                countCollectedCoins = (int)Mathf.Lerp(countCollectedCoins, DateSystem.save.CollectedCoins, t_CollectedCoins);
                t_CollectedCoins += 1 * Time.deltaTime;
                if (t_CollectedCoins > 1)
                {
                    countCollectedCoins = DateSystem.save.CollectedCoins;
                    t_CollectedCoins = 0;
                }
                CollectedCoins.text = countCollectedCoins.ToString();
            }
        }
        else
        {
            CollectedCoins.text = DateSystem.save.CollectedCoins.ToString();
        }
    }
}
