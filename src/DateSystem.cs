/*
 * Loads, updates and writes the game's single save, held in the static field save so every script
 * reads and changes the same object. Awake reads Save.json from the persistent data folder if it
 * exists and writes a first copy when the version is below 1. It then sizes the brawler array to
 * 26, keeps this object across scenes and loads the Main scene. The save is written back when the
 * app is paused or quits.
 */
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

public class DateSystem : MonoBehaviour
{
    private string path;

    public static information save = new information();

    //Удаление информации
    public void DeleteDate()
    {
        save = new information();
        File.WriteAllText(path, JsonUtility.ToJson(save));
        save = JsonUtility.FromJson<information>(File.ReadAllText(path));
    }

    private void Awake()
    {
        path = Path.Combine(Application.persistentDataPath, "Save.json");

        if (File.Exists(path))
        {
            save = JsonUtility.FromJson<information>(File.ReadAllText(path));
        }
        
        //Первая инициализация
        if (save.version < 1)
        {
            File.WriteAllText(path, JsonUtility.ToJson(save));
            save = JsonUtility.FromJson<information>(File.ReadAllText(path));           
            save.version = 1;
        }

        //Не уничтожать объект с скриптом при загрузки сцены 
        DontDestroyOnLoad(gameObject);
        //Изменения колличества бравлеров. Добавляет новых бравлеров
        if (save.brawlers.Length != 26)
        {
            // Array.Resize keeps the existing counts up to the new length and fills any new slots
            // with zero.
            System.Array.Resize(ref save.brawlers,26);
            File.WriteAllText(path, JsonUtility.ToJson(save));
            save = JsonUtility.FromJson<information>(File.ReadAllText(path));
        }
        SceneManager.LoadSceneAsync("Main");
    }

    //Выход из игры
    private void OnApplicationPause(bool pause)
    {
        if (pause)
            File.WriteAllText(path, JsonUtility.ToJson(save));
    }

    //Выход из приложения
    private void OnApplicationQuit()
    {
        File.WriteAllText(path, JsonUtility.ToJson(save));
    }
}
