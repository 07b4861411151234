using UnityEngine;

/// <summary>
/// Pays coins into "Cash", the balance the daily bonus also pays into, and hands out items.
/// </summary>
public class StoreManager : MonoBehaviour
{
    void Awake()
    {
        Singleton<GameController>.Instance.storeManager = this;
    }

    public void addCoins(int coins)
    {
        Add("Cash", coins);
    }

    public void GiveMediPack(int count)
    {
        Add("MediPacks", count);
    }

    public void GiveMissile(int count)
    {
        Add("Missiles", count);
    }

    public void GiveAirStrike(int count)
    {
        Add("AirStrikes", count);
    }

    void Add(string key, int amount)
    {
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + amount);
    }
}
