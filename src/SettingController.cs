/*
 * Runs the settings panel: music and sound toggles, a full reset and outside links. On Start it
 * finds the PanelController on this object and applies the saved music and sfx flags to the mixer,
 * labels and buttons. ChangeMusic and ChangeSFx flip their flag between "on" and "off". They set
 * the matching exposed mixer parameter to 0 dB or to -80 dB, which silences it, and update the
 * label and sprite.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SettingController : MonoBehaviour
{
    public AudioMixer mixer;

    public MainController controller;

    public Sprite spriteOn, spriteOff;

    public Image buttonMusic, buttonSFx;

    public Text textMusic, textSFx;

    /// <summary>
    /// Index 0 is the label for on and index 1 the label for off.
    /// </summary>
    private string[] txt = new string[] { "ON", "OFF" };

    private PanelController panel;

    private void Start()
    {
        // panel is only set here, so OpenSetting and CloseSetting need Start to have run first.
        panel = GetComponent<PanelController>();
        CheckSetting();
    }

    //Открыть меню настроек
    public void OpenSetting()
    {
        panel.FadeIn();
    }

    //Закрыть меню настроек
    public void CloseSetting()
    {
        panel.FadeOut();
    }


    //Изменения музыки
    public void ChangeMusic()
    {
        // Any value other than "off" counts as on, so the toggle turns it off.
        if (DateSystem.save.music == "off")
        {
            mixer.SetFloat("soundMusic", 0);
            textMusic.text = txt[0];
            buttonMusic.sprite = spriteOn;
            DateSystem.save.music = "on";
        }
        else
        {
            mixer.SetFloat("soundMusic", -80);
            textMusic.text = txt[1];
            buttonMusic.sprite = spriteOff;
            DateSystem.save.music = "off";
        }
    }

    //Изменения звуков
    public void ChangeSFx()
    {
        if (DateSystem.save.sfx == "off")
        {
            mixer.SetFloat("soundSFx", 0);
            textSFx.text = txt[0];
            buttonSFx.sprite = spriteOn;
            DateSystem.save.sfx = "on";
        }
        else
        {
            mixer.SetFloat("soundSFx", -80);
            textSFx.text = txt[1];
            buttonSFx.sprite = spriteOff;
            DateSystem.save.sfx = "off";
        }
    }

    //Удаление всей информации с устройства
    public void DeleteAll()
    {
        // Needs an object tagged json that carries DateSystem. The reset save is written to disk
        // before PlayerPrefs are cleared and Main is reloaded, so every screen rebuilds from the
        // fresh save.
        GameObject.FindGameObjectWithTag("json").GetComponent<DateSystem>().DeleteDate();
        PlayerPrefs.DeleteAll();
        SceneManager.LoadSceneAsync("Main");
    }

    //Метод проверяет
    private void CheckSetting()
    {
        //Изменение состояния музыки
        if (DateSystem.save.music == "off")
        {
            mixer.SetFloat("soundMusic", -80);
            textMusic.text = txt[1];
            buttonMusic.sprite = spriteOff;
        }
        else
        {
            mixer.SetFloat("soundMusic", 0);
            textMusic.text = txt[0];
            buttonMusic.sprite = spriteOn;
        }

        //Изменение состояния звука
        if (DateSystem.save.sfx == "off")
        {
            mixer.SetFloat("soundSFx", -80);
            textSFx.text = txt[1];
            buttonSFx.sprite = spriteOff;
        }
        else
        {
            mixer.SetFloat("soundSFx", 0);
            textSFx.text = txt[0];
            buttonSFx.sprite = spriteOn;
        }
    }

    // Открытие ссылок на свободные социальные сети
    public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }

}
