/*
 * Runs the confirmation panel for buying a gem pack with coins. GemsPackController calls
 * OpenPanel, which stores the pack, fills in the icon, count and price, shows the off button
 * sprite when coins are short, and plays the In animation. Confirm must come after OpenPanel
 * because it reads the stored pack. It spends the coins, credits the gems to both the balance and
 * the collected total, and slides the panel out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmPurchase : MonoBehaviour
{
    public Animator myAnimator;
    public Notification notificationPanel;

    //Элементы в панеле "Подтверждение комплекта"
    [Header("Pack")]
    public Image iconPack;
    public Text countPack;
    public Image iconCountPack;

    [Header("Price")]
    public Text price;
    public Image bttnImage;
    public Sprite bttnOn, bttnOff;

    GemsPack informationGemsPack;

    //Запрос на подтверждение
    public void Confirm()
    {
        string name = DateSystem.save.name;
        int price = informationGemsPack.GemsPackPrice;
        int count = informationGemsPack.GemsPackCount;
        // When coins are short nothing changes and the panel stays open. Example: a price of 500
        // with 499 coins returns here, while 500 coins goes through.
        if (price > DateSystem.save.coins)
            return;
        notificationPanel.NotificationOn(name + ", " + count + " gems are credited to your account");
        DateSystem.save.gems += count;
        DateSystem.save.CollectedGems += count;
        DateSystem.save.coins -= price;
        myAnimator.SetTrigger("Out");
    }

    //Открыть панель подтверждения (вызывается из GemsPackController)
    public void OpenPanel(GemsPack gemspack)
    {
        informationGemsPack = gemspack;
        UploadInfo();
        myAnimator.SetTrigger("In");
    }

    //Вывод информации
    void UploadInfo()
    {
        iconPack.sprite = informationGemsPack.GemsPackSprite;
        countPack.text = informationGemsPack.GemsPackCount.ToString();
        price.text = informationGemsPack.GemsPackPrice.ToString();
        if (informationGemsPack.GemsPackPrice > DateSystem.save.coins)
        {
            bttnImage.sprite = bttnOff;
        }
        else
        {
            bttnImage.sprite = bttnOn;
        }
    }

    //Выйти из панели
    public void Exit()
    {
        myAnimator.SetTrigger("Out");
    }
}
