/*
 * A fish in the level, the player's or another. It carries its type and length and can show a
 * single skin child. When the level's player fish overlaps a shorter fish, it hands that fish to
 * GameManager.EatFish.
 */
using UnityEngine;

/// <summary>
/// 鱼，关卡中的鱼和玩家的鱼
/// </summary>
public class Fish : MonoBehaviour
{
    public FishType type;
    public float length;
    //玩家的各个皮肤
    public GameObject[] skins;

    public void ShowSkin(int index)
    {
        for (int i = 0; i < skins.Length; i++)
        {
            skins[i].SetActive(i == index);
        }
    }

    //只有玩家吃鱼，且只吃比自己短的鱼
    private void OnTriggerEnter2D(Collider2D other)
    {
        Fish fish = other.GetComponent<Fish>();
        if (this == Level._instance.player && fish != null && fish.length < length)
        {
            GameManager.Instance.EatFish(fish);
        }
    }
}
