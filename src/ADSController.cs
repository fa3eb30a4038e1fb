/*
 * Wraps Appodeal rewarded videos and decides which reward a finished video grants. Callers start a
 * video with WatchADS and set one of three flags, adBox, freeGems or freeCoins, to its result. The
 * SDK callbacks then read that flag: a full view pays the reward, an early close shows a notice,
 * and either way the flag is cleared. OpenBox sets adBox itself, and OpenBox's isOpenBox is reset
 * here when a video is skipped or fails to load.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

public class ADSController : MonoBehaviour, IRewardedVideoAdListener
{
    public const string APP_KEY = "YOUR_APPODEAL_APP_KEY";

    public Notification notificationPanel;
    public OpenBox boxController;
    public bool adBox;

    private bool freeGems;
    private bool freeCoins;

    private void Awake()
    {
        Appodeal.disableNetwork("inmobi");
        Appodeal.disableNetwork("yandex");
        Appodeal.disableLocationPermissionCheck();
        Appodeal.initialize(APP_KEY, Appodeal.REWARDED_VIDEO);
        // This registers this object for the rewarded video callbacks below, after initialization
        // for that ad type.
        Appodeal.setRewardedVideoCallbacks(this);
    }
    public bool WatchADS()
    {
        // Returns true only if a video was loaded and shown; otherwise the player gets a notice
        // and the call returns false.
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            Appodeal.show(Appodeal.REWARDED_VIDEO);
            return true;
        }

        notificationPanel.NotificationOn(DateSystem.save.name + ", An error occurred while trying to download ads");
        return false;
    }
    public void onRewardedVideoClosed(bool finished)
    {
        // An unfinished view clears every pending flag, so no reward is paid later for it.
        if(finished == false)
        {
            if (adBox)
            {
                notificationPanel.NotificationOn(DateSystem.save.name + ", You have not watched the ad until the end, the chest will not be issue!");
                adBox = false;
                // This lets OpenBox accept a new open request.
                boxController.isOpenBox = false;
            }
            if (freeGems)
            {
                notificationPanel.NotificationOn(DateSystem.save.name + ", You have not watched the ad until the end, the gems will not be issue!");
                freeGems = false;
            }
            if (freeCoins)
            {
                notificationPanel.NotificationOn(DateSystem.save.name + ", You have not watched the ad until the end, the gold will not be issue!");
                freeCoins = false;
            }
        }

    }

    public void onRewardedVideoFailedToLoad()
    {
        // A failed load also lets OpenBox accept a new open request.
        boxController.isOpenBox = false;
    }

    public void onRewardedVideoFinished(int amount, string name)
    {
        if (adBox)
        {
            adBox = false;

            // The box is rolled through OpenBox's coroutine, which waits 0.7 s before calling
            // Calculation.
            StartCoroutine(boxController.GetADSBox());
        }
        if(freeGems)
        {
            freeGems = false;
            notificationPanel.NotificationOn(DateSystem.save.name + ", 50 gems credited to your account");
            DateSystem.save.gems += 50;
            DateSystem.save.CollectedGems += 50;
        }
        if(freeCoins)
        {
            freeCoins = false;
            notificationPanel.NotificationOn(DateSystem.save.name + ", 600 coins credited to your account");
            DateSystem.save.coins += 600;
            DateSystem.save.CollectedCoins += 600;
        }
    }

    public void onRewardedVideoLoaded()//Метод вызывается когда видео-реклама загружена. Если вы используете режим предзагрузки, то метод может вызываться более одного раза, вы можете отслеживать его вызовы с помощью метода Appodeal.isLoaded(adTypes)
    {

    }

    public void onRewardedVideoShown()
    {

    }

    /// <summary>
    /// Бесплатные монеты
    /// </summary>
    public void GetCoins()
    {
        // The flag is true only if a video started. The other reward flag is cleared, so one video
        // never pays both gems and coins.
        freeCoins = WatchADS();
        freeGems = false;
    }
    /// <summary>
    /// Бесплатные кристаллы
    /// </summary>
    public void GetGems()
    {
        freeGems = WatchADS();
        freeCoins = false;
    }

}
