/*
 * Runs the box-opening flow. Open checks the balance in the box's currency and deducts the price.
 * It then either rolls the contents at once or, for the box named "ADS", starts a rewarded video
 * whose completion later calls GetADSBox. Calculation adds a random coin amount, counts the open
 * for achievements and triggers the box animation. CloseBoxPanel then plays the coin sound and
 * animation, and CloseCoinsPanel hands the box to Roullete. isOpenBox blocks further opens once
 * set. A ten-second countdown stored under the "Box" PlayerPrefs key locks the basic box and
 * carries over between runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OpenBox : MonoBehaviour
{
    private bool isDropCoins;           //Доставали ли мы монеты из бокса
    public bool isOpenBox;              //Открываем ли мы бокс ли нет

    private Box iBox;                   //Информация о боксе

    [Header("Default")]
    public Animator myAnimator;         //Аниматор
    public Notification notificationPanel;  //Скрипт уведомления
    public ADSController ads;
    [Header("Sound")]
    public AudioSource Source;          //Ауди для боксов
    public AudioClip effectDropBox;     //Звук выпадения бокса
    public AudioClip effectDropCoin;    //Звук выпадения монет

    [Header("Coins")]
    public Text countCoins;             //Количество монеток на экране
    public Image iconBox;               //Иконка бокса
    public Image iconReward;            //Иконка за выпадшие монеты        
    public Sprite[] spriteCoins;        //Спрайты монет (3)                         Обычные | Редкие | Эпические

    [Header("Script")]
    public Roullete roullete;           // Роуллетка бравлеров и коэф

    [Header("Block Button DefaultBox")]
    public Text boxOpenText;            //Текст на панели, счетчик
    public GameObject boxOpenImage;     //Открытие боксов по времени

    public void Start()
    {
        StartCoroutine(blockButton());
    }
    /// <summary>
    /// Открытие боксов
    /// </summary>
    /// <param name="ibox">боксы</param>
    public void Open(Box ibox)  //кнопка на бокс
    {
        // Ignored while isOpenBox is set; it becomes true only after a successful charge.
        if (!isOpenBox)
        {
            iBox = ibox;

            int price = iBox.PriceBox;

            // This is the gem path; the coin path below is the same but uses the coins balance.
            if (!iBox.IsCoins)
            {
                if (DateSystem.save.gems >= price)
                {
                    DateSystem.save.gems -= price;  // отнимаем от суммы в БОКСЕ НУЖНОЕ КОЛИЧЕСТВО КАМНЕЙ

                    // The "ADS" name selects the video path. The price is already taken, and the
                    // contents come later from ADSController.onRewardedVideoFinished through
                    // GetADSBox.
                    if (iBox.BoxName != "ADS")
                    {
                        Calculation(); // проводим рассчеты: кол-во монеток и выпадающие бр.
                        isOpenBox = true;
                    }
                    else
                    {
                        // Both flags take the video result, so when no video is ready the box can
                        // be opened again and no ad reward is pending.
                        isOpenBox = ads.WatchADS();
                        ads.adBox = isOpenBox;
                    }
                }
                else
                {
                    notificationPanel.NotificationOn(DateSystem.save.name + ", you do not have enough gems in your account");
                    isOpenBox = false;
                }
            }
            else
                if (DateSystem.save.coins >= price)
            {
                DateSystem.save.coins -= price; // отнимаем от суммы в БОКСЕ НУЖНОЕ КОЛИЧЕСТВО МОНЕТ

                if (iBox.BoxName != "ADS")
                {
                    Calculation();  // проводим рассчеты: кол-во монеток и выпадающие бр.
                    isOpenBox = true;
                }
                else
                {
                    isOpenBox = ads.WatchADS();
                    ads.adBox = isOpenBox;
                }
            }
            else
            {
                notificationPanel.NotificationOn(DateSystem.save.name + ", you do not have enough coins in your account");
                isOpenBox = false;
            }
        }
    }
    /// <summary>
    /// Расчет
    /// </summary>
    private void Calculation()  // Расчет 
    {
        // AllBoxes counts every roll, including ad boxes, and feeds achievement slot 11.
        DateSystem.save.AllBoxes++;

        // Integer Random.Range excludes the upper bound. Example: MinCoins 25 and MaxCoins 150
        // give 25 to 149 coins.
        int randomCoins = Random.Range(iBox.MinCoins, iBox.MaxCoins);//Указываем диапозон рандомного количества монет


        iconBox.sprite = iBox.BoxSprite;  //Вывод картинки
        countCoins.text = "x" + randomCoins.ToString();   //текст на экран 
        DateSystem.save.coins += randomCoins;           // вывод в сейв

        // CheckSpriteCoins picks the reward icon: 25–149 coins use the first sprite, 150–399 the
        // second, and 400 up to 10,000,000 the third. Below 25, the previous sprite stays.
        CheckSpriteCoins(randomCoins);      // вывод нужной картинки
        Source.clip = effectDropBox;        // звук
        Source.Play();                      // проигрывание

        // ачивки
        switch (iBox.BoxName)
        {
            // Only these four names add to the per-kind counters read by achievements 7–10. Any
            // other name is counted only in AllBoxes.
            case "BOX":
                DateSystem.save.DefaultBoxes++;
                break;
            case "BIG BOX":
                DateSystem.save.BigBoxes++;
                break;
            case "MEGA BOX":
                DateSystem.save.MegaBoxes++;
                break;
            case "ADS":
                DateSystem.save.AdsBoxes++;
                break;
        }

        // The roll is already applied to the save before the box animation starts.
        myAnimator.SetTrigger("Box");
    }

    /// <summary>
    /// Заккрытие панели с боксами
    /// </summary>
    public void CloseBoxPanel() //Закрытие панели в которой бокс
    {
        // effectDropCoin is assigned and played, and the Coins animation is triggered.
        Source.clip = effectDropCoin;//выбираем звук
        Source.Play();//Проигрываем его
        myAnimator.SetTrigger("Coins");
    }
    /// <summary>
    /// Закрытие папнели с монетами
    /// </summary>
    public void CloseCoinsPanel()//Закрытие панели с монетами
    {
        // isDropCoins guards against a second call handing the box to the roulette again.
        if (!isDropCoins)
        {
            myAnimator.SetTrigger("Close");
            if (iBox.BoxName == "BOX")
            {
                // Opening a basic "BOX" stores a 10-second lock, which blockButton counts down the
                // next time Start runs.
                PlayerPrefs.SetInt("Box", 10);
            }
            // Roullete now owns the box and starts the spin.
            roullete.Open(iBox);
            isDropCoins = true;
        }
    }
    /// <summary>
    /// Проверка спрайтов
    /// </summary>
    /// <param name="count">количество монет</param>
    private void CheckSpriteCoins(int count)
    {
        // проверяем на наличие дефолтной валюты
        if (count >= 25 && count < 150) iconReward.sprite = spriteCoins[0];

        else
        // или же проверяем на наличие улучшенной валюты
        if (count >= 150 && count < 400) iconReward.sprite = spriteCoins[1];
        // конец
        else
        if (count >= 400 && count <= 10000000) iconReward.sprite = spriteCoins[2];
    }
    /// <summary>
    /// Блокировка кнопок, по времени
    /// </summary>
    IEnumerator blockButton()
    {
        // Reads the stored remaining seconds; a missing key reads as 0.
        int count = PlayerPrefs.GetInt("Box");
        int countFor = count;

        boxOpenImage.SetActive(true);

        // With no key or a zero value, the lock overlay is hidden at once.
        if (PlayerPrefs.HasKey("Box") == false || PlayerPrefs.GetInt("Box") == 0)
        {
            boxOpenImage.SetActive(false);
            PlayerPrefs.SetInt("Box", 0);
        }
        else
        {
            // Runs countFor+1 times, showing count down to 0. Each new value is written back, so a
            // restart resumes from the remaining time. Example: a stored 10 shows 10 through 0
            // over eleven seconds.
            for (int i = 0; i <= countFor; i++)
            {
                boxOpenText.text = count.ToString();
                count--;
                PlayerPrefs.SetInt("Box", count);

                yield return new WaitForSeconds(1);
            }

            boxOpenImage.SetActive(false);
            PlayerPrefs.SetInt("Box", 0);
        }
    }


    public IEnumerator GetADSBox()
    {
        // Called by ADSController after a finished video; the roll happens 0.7 s later.
        yield return new WaitForSeconds(0.7f);
        Calculation();
    }
}
