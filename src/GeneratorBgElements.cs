/*
 * Spawns a background prefab every six seconds under genPanel, alternating between two spawn
 * points. BgElement on the prefab then moves and destroys it.
 */
using System.Collections;
using UnityEngine;

public class GeneratorBgElements : MonoBehaviour
{
    public GameObject prefab;
    public Transform pos1, pos2;
    public GameObject genPanel;
    public bool isPos;
    private void Start()
    {
        StartCoroutine(Generation());
    }
    private void ObjGeneration()
    {
        Transform spawnPoint;

        // isPos flips on each call, so spawns go pos1, pos2, pos1 and so on when it starts true.
        if (isPos)
        {
            spawnPoint = pos1;//если isPos, то присваиваем Pos1
            isPos = false;
        }
        else
        {
            spawnPoint = pos2;//если нет, то Pos2
            isPos = true;
        }

        GameObject go = Instantiate(prefab, new Vector2(0, 0), spawnPoint.rotation);//Создаем новый элемент

        go.transform.position = spawnPoint.position;//Задаем элементу выбранную позицию

        // Scale is reset to 1 after parenting the new element to the panel.
        go.transform.SetParent(genPanel.transform);
        go.transform.localScale = new Vector2(1f, 1f);
    }
    IEnumerator Generation()
    {
        while (true)//Запускаем бесконечный цикл
        {
            ObjGeneration();
            yield return new WaitForSeconds(6);
        }

    }
}
