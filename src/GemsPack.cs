/*
 * Asset describing one gem pack for sale: its icon, coin price and gem count. The property setters
 * are empty, so the values come only from the serialized fields.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Shop/default gemspack", fileName = "NewGemsPack")]
public class GemsPack : ScriptableObject {

    [SerializeField]
    private Sprite gemsPackSprite;

    [SerializeField]
    private int gemsPackPrice;

    [SerializeField]
    private int gemsPackCount;

    public Sprite GemsPackSprite { get { return gemsPackSprite; } protected set { } }

    public int GemsPackPrice { get { return gemsPackPrice; } protected set { } }

    public int GemsPackCount { get { return gemsPackCount; } protected set { } }
}
