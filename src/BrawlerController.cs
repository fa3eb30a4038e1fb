/*
 * Shows one brawler's card in the collection and hands it to the sell menu. Start reads the
 * brawler's ID and portrait, then UpdateQuantity looks up the owned card count in the shared save.
 * With zero cards the card shows the locked look: lock icon, lock colour, no counter and a
 * disabled button. Otherwise it shows the unlocked look with an "x" count.
 */
using UnityEngine;
using UnityEngine.UI;

public class BrawlerController : MonoBehaviour
{   
    int id;
    int price;
    int quantityCard;

    public Color lockColor, unlockColor;
    public Text numCard;
    public GameObject numCard_gm;
    public Image portrait;
    public GameObject lockIcon;
    public Button button;
    public SellBrawler sell;

    public Brawler info;

    public void Start()
    {
        id = info.BrawlerID;
        portrait.sprite = info.BrawlerSprite;
        UpdateQuantity();
    }

    public void sellCard()
    {
        sell.OpenSellMenu(info);
    }

    void CheckIcon()
    {
        if (quantityCard == 0)
        {
            lockIcon.SetActive(true);
            portrait.color = lockColor;
            numCard_gm.SetActive(false);
        }
        else
        {      
            lockIcon.SetActive(false);
            portrait.color = unlockColor;
            numCard_gm.SetActive(true);
        }
    }

    public void UpdateQuantity()
    {
        // Brawler IDs start at 1 while the save array starts at 0, so ID 1 reads brawlers[0].
        quantityCard = DateSystem.save.brawlers[id - 1];
        
        CheckIcon();

        numCard.text = "x" + quantityCard;
        if (quantityCard == 0)
            button.interactable = false;
        else
            button.interactable = true;
    }

}
