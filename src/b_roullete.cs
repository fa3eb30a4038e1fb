/*
 * Tags a roulette cell with the index that Roullete uses to look up its brawler.
 */
using UnityEngine;

// Класс для идентификации боксов и бр
public class b_roullete : MonoBehaviour
{
    public int ID;
}
