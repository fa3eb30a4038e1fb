/*
 * Floating message: NotificationOn sets the Text on this object and fires the Animator's view
 * trigger; both components are fetched in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class Notification : MonoBehaviour
{
    //Для появления плавающих сообщений,по типу количества получаемых монет
    Animator myAnimator;
    Text notificationText;

    void Awake()
    {
        myAnimator = GetComponent<Animator>();
        notificationText = GetComponent<Text>();
    }

    public void NotificationOn(string txt)
    {
        notificationText.text = txt;
        myAnimator.SetTrigger("view");
    }
}
