/*
 * Picks an index from a list of percentage weights by walking their running sum.
 */
using UnityEngine;

public class RandomRarity : MonoBehaviour
{
    public static int GetRandomRarity(float[] chances)
    {
        float randomValue = Random.Range(0f, 100);  // Получим случайное значение
        float chanceCount = 0;                      // Переменная для подсчёта выпавшего шанса 
        for (int i = 0; i < chances.Length; i++)    // Проходим по всем элементам массива, где хранятся все шансы
        {
            chanceCount += chances[i];              // Копим сумму шансов
            // Example: weights {50,30,15,5} and a roll of 82 pass the sums 50 and 80, then stop at
            // 95 and return 2. If the weights total under 100, a roll above the total returns -1.
            if (randomValue <= chanceCount)         // Если выпавшее число <= накопленной сумме шансов, то вернём текущий элемент массива!
            {
                return i;
            }
        }
        return -1;
    }
}
