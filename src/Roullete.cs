/*
 * Spins two strips of cells, one of brawlers and one of multipliers, and pays out whatever stops
 * under the markers. Open stores the box, gives each strip a random deceleration and fills each
 * strip with 40 cells drawn by RandomRarity from the box's chance table. ScrollScript moves the
 * strips each frame by the public scroll speeds, and Update eases those speeds toward zero. When
 * both reach zero, Update raycasts up from stripBox and stripCof and reads the brawler index and
 * the multiplier. It then shows them and adds the multiplier to the saved count of that brawler.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Roullete : MonoBehaviour
{
    /// <summary>
    /// True from Open until both strips stop. It guards the payout, so the payout runs once per
    /// spin.
    /// </summary>
    private bool openCase;              // Флаг вращения роуллетки
    private Box iBox;                   //Информация о боксе

    /// <summary>
    /// These are public because ScrollScript reads them each frame as horizontal speeds in units
    /// per second. Negative values move the strips toward negative x.
    /// </summary>
    public float scrollSpeedBox = -40f; //Скорость спавна объектов боксов
    public float scrollSpeedCof = -40f; //Скорость спавна объектов множителя(КОЭФФИЦИЕНТ)
    /// <summary>
    /// Deceleration in speed units per second, rolled between 3 and 4 in Open. Example: starting
    /// from -40 at 3.5, a strip stops after about 11.4 seconds.
    /// </summary>
    private float velocityBox;          //Скорость боксов
    private float velocityCof;          //Скорость коэфициэнта

    /// <summary>
    /// The markers that the payout raycasts start from.
    /// </summary>
    public Transform stripBox;          //Позиция боксов
    public Transform stripCof;          //Позиция коэфициэнта

    public Animator myAnimator;         //Аниматор
    public Animator RestartAnimator;    //Аниматор для рестарта

    public Image iconBox;               //Иконка бокса

    [Header("information")]
    public Brawler[] iBrawler;              //Спрайты бравлеров
    /// <summary>
    /// Multiplier sprites per rarity; each sprite's name is the multiplier value as an integer.
    /// </summary>
    public CoefficientSprites iCoff;        //Спрайты коэфициентов

    [Header("Panels")]
    public GameObject Brawlers;         //Префабы боксов
    public GameObject Coefficients;     //Префабы коэфииентов

    [Header("Prefabs")]
    public GameObject prefab;           //Префабы
    /// <summary>
    /// The sprite is set just before each Instantiate of prefab. For new cells to show the drawn
    /// sprite, this must be the Image on that prefab.
    /// </summary>
    public Image prefabImage;           //Изображения в префабах

    [Header("Sound")]
    public AudioSource soundBox;        //Звуки роуллетки
    public AudioSource effectSource;    //Звуки эффектов

    public AudioClip effectClick;       //Звук нажатия по кнопкам
    public AudioClip effectDropRoullete;//Звук выпадение бр и коэф
    public AudioClip effectDropBrawler; //Звук выпадения бр

    [Header("Drop Items")]
    public Animator bAnimator;          //Аниматор
    public Text bCount;                 //Кол-во бравлеров
    public Image bPortrait;             //Иконка бравлера 

    private void Update()
    {
        if (openCase)//Если можно открывать боксес
        {
            // MoveTowards never overshoots, so each speed reaches exactly 0 and the equality check
            // below can succeed.
            scrollSpeedBox = Mathf.MoveTowards(scrollSpeedBox, 0, velocityBox * Time.deltaTime);//Скорость когда бокс останавливается
            scrollSpeedCof = Mathf.MoveTowards(scrollSpeedCof, 0, velocityCof * Time.deltaTime);//Скорость когда множитель останавливается
            if (scrollSpeedBox == 0 && scrollSpeedCof == 0)//Если скорость боксов и множителя равна 0
            {
                openCase = false;//Ставим бул в false для остановки

                // A ray up from each marker finds the cell collider above it. Brawler cells must
                // carry b_roullete, and multiplier cells must have an Image whose sprite name is a
                // number.
                RaycastHit2D hitBox = Physics2D.Raycast(stripBox.position, Vector2.up);//Задается расположение объекта
                RaycastHit2D hitCof = Physics2D.Raycast(stripCof.position, Vector2.up);//Задается расположение множителя

                // With no cell over a marker, that strip's speed is set to a small step toward -5,
                // so ScrollScript keeps moving it, and the spin stays open until both rays hit a
                // cell.
                if (hitBox.collider == null && scrollSpeedBox == 0)//Если луч ни во что не попал и скорость равна 0
                {
                    scrollSpeedBox = Mathf.MoveTowards(scrollSpeedBox, -5, velocityBox * Time.deltaTime);//То переносим объект в надлежащее место
                }
                if (hitCof.collider == null && scrollSpeedCof == 0)//Если луч ни во что не попал и скорость равна 0
                {
                    scrollSpeedCof = Mathf.MoveTowards(scrollSpeedCof, -5, velocityCof * Time.deltaTime);//То переносим объект в надлежащее место
                }
                if (hitBox.collider == null || hitCof.collider == null)
                {
                    openCase = true;
                    return;
                }

                soundBox.clip = effectDropBrawler;//Выбираем нужный звук
                soundBox.Play();//Воспроизводим
                bAnimator.SetTrigger("In");//Запускаем анимацию

                //получение info о Brawlere
                int _id = hitBox.collider.gameObject.GetComponent<b_roullete>().ID;
                // Example: a hit sprite named "3" adds 3 copies of the brawler.
                int _count = int.Parse(hitCof.collider.gameObject.GetComponent<Image>().sprite.name);

                // _id indexes both iBrawler and save.brawlers, so the cell's stored ID must fit
                // both arrays.
                bPortrait.sprite = iBrawler[_id].BrawlerSprite;
                bCount.text = "x" + _count.ToString();


                DateSystem.save.brawlers[_id] += _count;//Прибавляем бровлеров в сейв
            }
        }
    }

    /// <summary>
    /// Для открывания роуллетки (и вовода текущего бокса на экран)
    /// </summary>
    /// <param name="informationBox">Информация о боксе (Сам бокс)</param>
    public void Open(Box informationBox)   // открытие рулетки
    {
        iBox = informationBox;
        openCase = true;    //Ставим бул в true
        // Each strip gets its own deceleration, so the strips stop at different moments.
        velocityBox = Random.Range(3f, 4f);//Указываем с какой рандомной скоростью будет крутиться бокс
        velocityCof = Random.Range(3f, 4f);//Указываем с какой рандомной скоростью будет крутиться множитель
        iconBox.sprite = iBox.BoxSprite;  //Задаем картинку бокса
        soundBox.clip = effectDropRoullete; //Выбираем звук выпадения роулетки
        soundBox.Play(); //Воспроизводим
        myAnimator.SetTrigger("Open");//Запускаем анимацию

        // Cells are generated after the spin has started; BrawlersGeneration also fills the
        // multiplier strip at its end.
        BrawlersGeneration();
    }
    /// <summary>
    /// Задаем для каждой ячейки бокса приндлежащий цвет с бравлером
    /// </summary>
    private void BrawlersGeneration()//Генерация ячеек с боксами
    {
        // Index order matches RandomRarity's return value and the cases below: 0 Common to 5
        // Legendary.
        float[] chances = new float[6];

        chances[0] = iBox.Chances.Common;
        chances[1] = iBox.Chances.Rare;
        chances[2] = iBox.Chances.SuperRare;
        chances[3] = iBox.Chances.Epic;
        chances[4] = iBox.Chances.Mythic;
        chances[5] = iBox.Chances.Legendary;

        // If GetRandomRarity returns -1, no case runs: the cell repeats the last sprite and _id
        // stays 0.
        for(int i = 0; i < 40; i ++)
        {
            int rand = 0;
            int randValue = 0;

            int _id=0;

            rand = RandomRarity.GetRandomRarity(chances);
            //-------------------------------------------------------------
            switch (rand)
            {
                case 0://Serializable & Access Brawlers From SO
                    // Integer Random.Range excludes the upper bound, so any element of the list
                    // can be drawn; an empty list cannot be indexed.
                    randValue = Random.Range(0, iBox.infoBrawlers.Common.Length);
                    _id = iBox.infoBrawlers.Common[randValue].BrawlerID;

                    prefabImage.sprite = iBox.infoBrawlers.Common[randValue].BrawlerSprite;
                    break;
                case 1://Serializable & Access Brawlers From SO
                    randValue = Random.Range(0, iBox.infoBrawlers.Rare.Length);
                    _id = iBox.infoBrawlers.Rare[randValue].BrawlerID;

                    prefabImage.sprite = iBox.infoBrawlers.Rare[randValue].BrawlerSprite;
                    break;
                case 2://Serializable & Access Brawlers From SO
                    randValue = Random.Range(0, iBox.infoBrawlers.SuperRare.Length);
                    _id = iBox.infoBrawlers.SuperRare[randValue].BrawlerID;

                    prefabImage.sprite = iBox.infoBrawlers.SuperRare[randValue].BrawlerSprite;
                    break;
                case 3://Serializable & Access Brawlers From SO
                    randValue = Random.Range(0, iBox.infoBrawlers.Epic.Length);
                    _id = iBox.infoBrawlers.Epic[randValue].BrawlerID;

                    prefabImage.sprite = iBox.infoBrawlers.Epic[randValue].BrawlerSprite;
                    break;
                case 4://Serializable & Access Brawlers From SO
                    randValue = Random.Range(0, iBox.infoBrawlers.Mythic.Length);
                    _id = iBox.infoBrawlers.Mythic[randValue].BrawlerID;

                    prefabImage.sprite = iBox.infoBrawlers.Mythic[randValue].BrawlerSprite;
                    break;
                case 5://Serializable & Access Brawlers From SO
                    randValue = Random.Range(0, iBox.infoBrawlers.Legendary.Length);
                    _id = iBox.infoBrawlers.Legendary[randValue].BrawlerID;

                    prefabImage.sprite = iBox.infoBrawlers.Legendary[randValue].BrawlerSprite;
                    break;
            }
            //-------------------------------------------------------------
            //Задаем положение префабов боксов
            GameObject go = Instantiate(prefab, new Vector2(0, 0), Quaternion.identity);

            go.transform.SetParent(Brawlers.transform);
            go.transform.localScale = new Vector2(1f, 1f);
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);

            // The stored ID is BrawlerID minus one, so BrawlerID 1 maps to index 0 in iBrawler and
            // save.brawlers.
            go.GetComponent<b_roullete>().ID = _id-1; 
            //-------------------------------------------------------------
        }
            // The multiplier strip is filled right after, using the same box.
            CoefficientGeneration();
    }
    /// <summary>
    /// Задаем для каждой ячейки множителя приндлежащий цвет с цифрой
    /// </summary>
    private void CoefficientGeneration()//Генерация коэффициэнтов
    {
        float[] chances = new float[6];

        chances[0] = iBox.Chances.Common;
        chances[1] = iBox.Chances.Rare;
        chances[2] = iBox.Chances.SuperRare;
        chances[3] = iBox.Chances.Epic;
        chances[4] = iBox.Chances.Mythic;
        chances[5] = iBox.Chances.Legendary;

        // Multipliers use the same rarity weights, but each strip draws independently, so a cell's
        // brawler rarity and the multiplier rarity need not match.
        for (int i = 0; i < 40; i++)
        {
            int rand = RandomRarity.GetRandomRarity(chances);
            //---------------------------------------------
            switch (rand)
            {
                case 0:
                    prefabImage.sprite = iCoff.Common[Random.Range(0, iCoff.Common.Length)];
                    break;
                case 1:
                    prefabImage.sprite = iCoff.Rare[Random.Range(0, iCoff.Rare.Length)];
                    break;
                case 2:
                    prefabImage.sprite = iCoff.SuperRare[Random.Range(0, iCoff.SuperRare.Length)];
                    break;
                case 3:
                    prefabImage.sprite = iCoff.Epic[Random.Range(0, iCoff.Epic.Length)];
                    break;
                case 4:
                    prefabImage.sprite = iCoff.Mythic[Random.Range(0, iCoff.Mythic.Length)];
                    break;
                case 5:
                    prefabImage.sprite = iCoff.Legendary[Random.Range(0, iCoff.Legendary.Length)];
                    break;
            }
            //---------------------------------------------
            //Задаем положение картинок множителей
            GameObject go = Instantiate(prefab, new Vector2(0, 0), Quaternion.identity);

            // These cells are told apart only by their sprite; no b_roullete ID is set on them.
            go.transform.SetParent(Coefficients.transform);
            go.transform.localScale = new Vector2(1f, 1f);
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);
        }
    }
    /// <summary>
    /// Перезапуск сцены (Закрытие роуллетки)
    /// </summary>
    public void RestartScene()//Закрытие рулетки
    {
        effectSource.clip = effectClick;
        effectSource.Play();
        // Plays the click sound and triggers the Restart animation.
        RestartAnimator.SetTrigger("Restart");
    }
}
