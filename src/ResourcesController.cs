/*
 * Keeps the on-screen coin and gem counters in step with the save and pays passive income. Start
 * launches a coroutine that adds 3 coins, and 3 to the collected total, every second while the
 * object stays active. Update eases each displayed value towards the saved one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ResourcesController : MonoBehaviour
{
    public Text txtGems, txtCoins;

    int countCoins, countGems;

    float t_coins, t_gems;

    void Start()
    {
        StartCoroutine(FreeMoney());
    }

    //Обновление значений валюты
    void Update()
    {
        if (DateSystem.save.coins != 0)
        {
            if (countCoins != DateSystem.save.coins)
            {
                // The ease factor grows by 5 per second, so a change settles within about 0.2 s.
                // Once the factor passes 1 the display snaps to the exact value and the factor
                // resets. Example: going from 0 to 100 with a factor of 0.1 shows 10 this frame.
                countCoins = (int)Mathf.Lerp(countCoins, DateSystem.save.coins, t_coins);
                t_coins += 5 * Time.deltaTime;
                if (t_coins > 1)
                {
                    countCoins = DateSystem.save.coins;
                    t_coins = 0;
                }
                txtCoins.text = countCoins.ToString();
            }
        }
        else
        {
            // A zero balance is printed directly with no easing, and countCoins keeps its last
            // value.
            txtCoins.text = DateSystem.save.coins.ToString();
        }
        if (DateSystem.save.gems != 0)
        {
            if (countGems != DateSystem.save.gems)
            {
                countGems = (int)Mathf.Lerp(countGems, DateSystem.save.gems, t_gems);
                t_gems += 5 * Time.deltaTime;
                if (t_gems > 1)
                {
                    countGems = DateSystem.save.gems;
                    t_gems = 0;
                }
                txtGems.text = countGems.ToString();
            }
        }
        else
        {
            txtGems.text = DateSystem.save.gems.ToString();
        }
    }

    //Бесплатные и пассивные монеты
    IEnumerator FreeMoney()
    {
        while (true)
        {
            
            DateSystem.save.coins += 3;
            DateSystem.save.CollectedCoins += 3;
            yield return new WaitForSeconds(1f);
        }
    }

}
