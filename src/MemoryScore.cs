/*
 * Keeps a coin total in a static field, so every instance reads and writes the same value.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MemoryScore
{
    public static float coins = 0f;

    void Start()
    {
    }

    public float getCoins()
    {
        return coins;
    }

    public void setCoins(float coin)
    {
        coins = coin;
    }

    void Update()
    {
    }
}
