using UnityEngine;

public class Music : MonoBehaviour
{
    //Оставляет обхект музыки при переходе между сценами
    void Start()
    {
        // Keeps this object so the music is not cut off by scene loads.
        DontDestroyOnLoad(gameObject);
    }
}
