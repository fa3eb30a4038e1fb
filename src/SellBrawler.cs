/*
 * Runs the panel for selling a brawler's cards for coins. OpenSellMenu, called from
 * BrawlerController, loads the brawler's slot, unit price and owned count. It preselects every
 * owned card, shows the total, plays a click and slides the panel in. AddCard steps the selected
 * amount between 1 and the owned count. sellBrawler removes that many cards, credits price times
 * amount to coins and the collected total, invokes updateStats and slides the panel out.
 */
using UnityEngine;
using  UnityEngine.UI;
using UnityEngine.Events;

public class SellBrawler : MonoBehaviour
{
    public AudioSource sfxSource;

    public AudioClip click;

    public Animator myAnimator;

    public Image portrait;

    public Text numCard, priceText;

    public Button blockButton;

    public UnityEvent updateStats;   

    int id, price, quantityCard, selectQuantityCard;    

    public void OpenSellMenu(Brawler info)
    {
        // sellBrawler disables this button, and reopening the menu enables it again, so each
        // opening allows one sale.
        blockButton.interactable = true;
        id = info.BrawlerID - 1;
        portrait.sprite = info.BrawlerSprite;       
        price = info.BrawlerPrice;
        quantityCard = DateSystem.save.brawlers[id];
        selectQuantityCard = quantityCard;
        priceText.text = (selectQuantityCard * price).ToString();
        numCard.text = selectQuantityCard.ToString();
        sfxSource.clip = click;
        sfxSource.Play();

        myAnimator.SetTrigger("In");
    }

    public void sellBrawler()
    {
        blockButton.interactable = false;
        int earnedCoins = price * selectQuantityCard;
        DateSystem.save.brawlers[id] -= selectQuantityCard;
        DateSystem.save.coins += earnedCoins;
        DateSystem.save.CollectedCoins += earnedCoins;
        updateStats.Invoke();

        myAnimator.SetTrigger("Out");
    }

    //Добавление и вычитание количества продоваемых карт
    public void AddCard(bool isPlus)
    {
        if(isPlus)
        {
            // The != bounds hold because the selection starts at the owned count. Example: with 3
            // owned cards, plus stops at 3 and minus stops at 1.
            if (selectQuantityCard != quantityCard)
            {
                selectQuantityCard += 1;
                priceText.text = (selectQuantityCard * price).ToString();
                numCard.text = selectQuantityCard.ToString();
            }
        }else
        {
            if(selectQuantityCard != 1)
            {
                selectQuantityCard -= 1;
                priceText.text = (selectQuantityCard * price).ToString();
                numCard.text = selectQuantityCard.ToString();
            }
        }
    }

    public void Exit()
    {
        myAnimator.SetTrigger("Out");
    }
}
