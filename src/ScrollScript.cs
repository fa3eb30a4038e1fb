/*
 * Moves this object horizontally each frame at one of Roullete's scroll speeds: the box speed when
 * isBox is set, and the multiplier speed otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollScript : MonoBehaviour
{
    public Roullete bs;
    public bool isBox;

    private void Update()
    {
        //Пееносим объекты в нужную сторону в завимости от какого объекта идет расчет
        if (isBox) gameObject.transform.Translate(new Vector2(bs.scrollSpeedBox, 0) * Time.deltaTime);
        else gameObject.transform.Translate(new Vector2(bs.scrollSpeedCof, 0) * Time.deltaTime);
    }
}
