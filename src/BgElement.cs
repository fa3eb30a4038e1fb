/*
 * Moves a background element upward at speed units per second and destroys it once its local y
 * passes 900.
 */
using UnityEngine;

public class BgElement : MonoBehaviour
{
    public float speed;

    private void Update()
    {
        gameObject.transform.Translate(new Vector2(0, speed) * Time.deltaTime);

        if(gameObject.transform.localPosition.y > 900)
            Destroy(gameObject);
    }
}
