/*
 * Fills one shop tile from its GemsPack asset on Start. BuyGemsPack passes that pack to
 * ConfirmPurchase to open the confirmation panel; no coins or gems change here.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemsPackController : MonoBehaviour
{
    public Notification notificationPanel;
    public GemsPack informationGemsPack;
    public Text priceGemsPack, countGemsPack;
    public Image spriteGemsPack;

    public ConfirmPurchase confirmPur;

    void Start()
    {
        //Вывод основной информации о комплектах алмаз
        priceGemsPack.text = informationGemsPack.GemsPackPrice.ToString();
        countGemsPack.text = informationGemsPack.GemsPackCount.ToString();
        spriteGemsPack.sprite = informationGemsPack.GemsPackSprite;
    }

    //Открыть панель подтверждения
    public void BuyGemsPack()
    {
        confirmPur.OpenPanel(informationGemsPack);
    }
}
