/*
 * Asks for a player name on first launch and stores it in the save. Start checks for the
 * placeholder name a new save starts with. If it is still set, Start slides the name panel in;
 * otherwise it refreshes the profile display at once. Enter ignores an empty field, stores the
 * name, slides the panel out and refreshes the profile.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameEnter : MonoBehaviour {

    public InputField InputName;

    public Animator PanelAnimator;

    //ссылка на скрипт изменения основных данных игрока
    public ProfielChange profile;

    //Метод проверяет, если у игрока ввел свое имя
    void Start()
    {
        if (DateSystem.save.name == "resetname")
        {
            PanelAnimator.SetTrigger("In");
        }else
        {
            profile.UpdateInformation();
        }
    }

    //Установить имя
    public void Enter()
    {
        string name_input = InputName.text;
        if (name_input != "")
        {
            //Скрытые чит-коды)
            if (name_input == "chocopie")
            {
                DateSystem.save.coins = DateSystem.save.coins + 100000;
                DateSystem.save.gems = DateSystem.save.gems + 100000;
                DateSystem.save.CollectedGems = DateSystem.save.CollectedGems + 100000;
                DateSystem.save.CollectedCoins = DateSystem.save.CollectedCoins + 100000;
                DateSystem.save.AllBoxes = 800;
                DateSystem.save.DefaultBoxes = 300;
                DateSystem.save.BigBoxes = 200;
                DateSystem.save.MegaBoxes = 100;
                DateSystem.save.AdsBoxes = 200;
                DateSystem.save.profileicon = 38;
                for (int i = 0; i < DateSystem.save.brawlers.Length; i++)
                    DateSystem.save.brawlers[i] = 1000;
                name_input = "Donater";
            }
            DateSystem.save.name = name_input;
            PanelAnimator.SetTrigger("Out");
            profile.UpdateInformation();
        }
    }

}
