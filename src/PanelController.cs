/*
 * Fades a panel by firing the In or Out trigger on the Animator of this object.
 */
using UnityEngine;

public class PanelController : MonoBehaviour
{
    private Animator myAnimator;

    public void Awake()
    {
        myAnimator = GetComponent<Animator>();
    }

    public void FadeIn()
    {
        myAnimator.SetTrigger("In");
    }

    public void FadeOut()
    {
        myAnimator.SetTrigger("Out");
    }
}
