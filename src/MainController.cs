/*
 * Switches between the main menu pages and plays the UI click sounds. Open maps a button index
 * from 0 to 6 to a Menu value. OpenMenu records the page being left in lastPanel, hides that page
 * and shows the new one; Main, Shop and Achivements also toggle the shared info bar. The
 * achievements page is hidden by squashing its x scale to 0 rather than by deactivating it.
 */
using UnityEngine;
//AudioClip - звук, AudioSource - воспроизводит звук
public class MainController : MonoBehaviour
{
    public GameObject MainMenu, BrawlersMenu, ShopMenu, SettingMenu, ProfileMenu, IconsMenu;
    public Transform achive;
    public GameObject infoMenu;

    public AudioSource sfxSource;

    public AudioClip menuClick, click, exitClick;

    public Menu lastPanel, activePanel;

    public void Back()
    {
        // Back steps back only one page, and a last page of Icons is replaced by Main. Example:
        // Main, then Profile, then Icons. Back from Icons opens Profile and leaves lastPanel as
        // Icons, so a second Back opens Main.
        if (lastPanel == Menu.Icons)
            lastPanel = Menu.Main;
        OpenMenu(lastPanel);
    }

    private void OpenMenu(Menu panelMenu)
    {
        // Opening the page that is already active hides it and then shows it again, and lastPanel
        // becomes that same page.
        lastPanel = activePanel;
        activePanel = panelMenu;

        switch (lastPanel)
        {
            case Menu.Main:
                MainMenu.SetActive(false);
                infoMenu.SetActive(false);
                break;
            case Menu.Brawlers:
                BrawlersMenu.SetActive(false);
                break;
            case Menu.Shop:
                ShopMenu.SetActive(false);
                infoMenu.SetActive(false);
                break;
            case Menu.Setting:
                SettingMenu.SetActive(false);
                break;
            case Menu.Profile:
                ProfileMenu.SetActive(false);
                break;
            case Menu.Icons:
                IconsMenu.SetActive(false);
                break;
            case Menu.Achivements:
                achive.transform.localScale = new Vector2(0, 1);
                infoMenu.SetActive(false);
                break;
        }

        switch (activePanel)
        {
            case Menu.Main:
                MainMenu.SetActive(true);
                infoMenu.SetActive(true);
                break;
            case Menu.Brawlers:
                BrawlersMenu.SetActive(true);
                break;
            case Menu.Shop:
                ShopMenu.SetActive(true);
                infoMenu.SetActive(true);
                break;
            case Menu.Setting:
                SettingMenu.SetActive(true);
                break;
            case Menu.Profile:
                ProfileMenu.SetActive(true);
                break;
            case Menu.Icons:
                IconsMenu.SetActive(true);
                break;
            case Menu.Achivements:
                achive.transform.localScale = new Vector2(1, 1);
                infoMenu.SetActive(true);
                break;
        }
    }

    public void Open(int i)
    {
        // Any index outside 0 to 6 does nothing.
        switch (i)
        {
            case 0:
                OpenMenu(Menu.Main);
                break;
            case 1:
                OpenMenu(Menu.Brawlers);
                break;
            case 2:
                OpenMenu(Menu.Shop);
                break;
            case 3:
                OpenMenu(Menu.Setting);
                break;
            case 4:
                OpenMenu(Menu.Profile);
                break;
            case 5:
                OpenMenu(Menu.Icons);
                break;
            case 6:
                OpenMenu(Menu.Achivements);
                break;
        }
    }

    //Звуки
    public void AudioClick()
    {
        // All three sound methods swap the clip on one shared source, so a new click replaces a
        // sound that is still playing.
        sfxSource.clip = click;
        sfxSource.Play();
    }

    public void ExitAudioClick()
    {
        sfxSource.clip = exitClick;
        sfxSource.Play();
    }

    public void MenuAudioClick()
    {
        sfxSource.clip = menuClick;
        sfxSource.Play();
    }
}

/// <summary>
/// Pages in Open's index order; Main comes first, so a new MainController starts on Main.
/// </summary>
public enum Menu
{
    Main,
    Brawlers,
    Shop,
    Setting,
    Profile,
    Icons,
    Achivements,
}
