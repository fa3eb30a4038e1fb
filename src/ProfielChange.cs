/*
 * Shows and edits the player's name and icon. UpdateInformation writes the saved name to every
 * name label and puts the sprite at the saved icon index into every icon image. SetIcon stores a
 * new index and then refreshes the display.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfielChange : MonoBehaviour
{
    public Text[] DefaultName;

    public Image[] DefaultIcon;

    public InputField inputName;

    [Header("Icons array")]
    public Sprite[] arrayIcons;

    //Обновление информации
    public void UpdateInformation()
    {
        for (int i = 0; i < DefaultName.Length; i++)
        {
            DefaultName[i].text = DateSystem.save.name;
        }
        for (int i = 0; i < DefaultIcon.Length; i++)
        {
            DefaultIcon[i].sprite = arrayIcons[DateSystem.save.profileicon];
        }
    }

    //Установить выбраную иконку
    public void SetIcon(int id)
    {
        DateSystem.save.profileicon = id;
        UpdateInformation();
    }


    //Установить имя (через кнопку)
    public void ApplyName()
    {
        string name_input = inputName.text;
        if (name_input != "")
        {
            // Only the first two name labels change here, so DefaultName needs at least two
            // entries; the icons are not touched.
            DefaultName[0].text = name_input;
            DefaultName[1].text = name_input;
            DateSystem.save.name = name_input;
        }
    }
}
