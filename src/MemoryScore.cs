using UnityEngine;

[ExecuteInEditMode]
public class MemoryScore
{
    /// <summary>
    /// Static, so every instance shares one balance. It is held in memory only.
    /// </summary>
    public static float coins = 0f;
    private float tempCoins;

    void Start()
    {
    }

    public float getCoins()
    {
        tempCoins = coins;
        return tempCoins;
    }

    public void setCoins(float coin)
    {
        coins = coin;
    }

    void Update()
    {
    }
}
