using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable save data; the field names are the JSON keys, so renaming one drops its stored
/// value.
/// </summary>
[System.Serializable]
public class information
{
    public int version;
    public int coins;
    public int gems;
    public int profileicon;
    //Статистика
    public int AllBoxes;
    public int DefaultBoxes;
    public int BigBoxes;
    public int MegaBoxes;
    public int AdsBoxes;
    public int CollectedGems;
    public int CollectedCoins;
    //Настройки
    public string music = "on";
    public string sfx = "on";
    //Данные игрока
    public string name = "resetname";
    //Кол-во бравлеров
    public int[] brawlers = new int[26];
    //Бонус
    public int[] bonuses = new int[21];
    //Достижения
    public List<AchiveSave> achive = new List<AchiveSave>(new AchiveSave[20]);
    public int[] aValue = new int[20];
}

[System.Serializable]
public class AchiveSave
{
    public List<AState> state = new List<AState>(new AState[3]);
}

/// <summary>
/// Saved state of one achievement tier; a new save holds zeros, so the first member is a tier not
/// yet reached.
/// </summary>
public enum AState
{
    InProgress,
    Done,
    Given,
}
