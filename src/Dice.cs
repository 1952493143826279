using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Throws dice and adds up their faces.
/// </summary>
public class Dice
{
    static List<Die> dice = new List<Die>();

    /// <summary>
    /// True while any thrown die is not yet at rest.
    /// </summary>
    public static bool rolling
    {
        get { return dice.Exists(die => die.Face == 0); }
    }

    /// <summary>
    /// spec "NdM" throws N dice of M sides from spawnPoint. The engine stand-in has no physics, so
    /// force moves nothing.
    /// </summary>
    public static void Roll(string spec, string dieType, Vector3 spawnPoint, Vector3 force)
    {
        string[] counts = spec.Split('d');
        int count = int.Parse(counts[0]), sides = int.Parse(counts[1]);
        for (int i = 0; i < count; i++)
        {
            GameObject dieObject = new GameObject(dieType);
            dieObject.transform.position = spawnPoint;
            Die die = dieObject.AddComponent<Die>();
            die.Type = dieType;
            die.Sides = sides;
            dice.Add(die);
        }
    }

    /// <summary>
    /// Total of the faces of the dice of dieType at rest; string.Empty counts every die.
    /// </summary>
    public static int Value(string dieType)
    {
        int total = 0;
        foreach (Die die in dice)
        {
            if (dieType == string.Empty || die.Type == dieType)
                total += die.Face;
        }
        return total;
    }

    public static void Clear()
    {
        foreach (Die die in dice)
            GameObject.Destroy(die.gameObject);
        dice.Clear();
    }
}

/// <summary>
/// One thrown die: it comes to rest on its first frame and shows a face from 1 to Sides.
/// </summary>
public class Die : MonoBehaviour
{
    public string Type;
    public int Sides;

    /// <summary>
    /// 0 while rolling.
    /// </summary>
    public int Face;

    void Update()
    {
        if (Face == 0)
            Face = Random.Range(1, Sides + 1);
    }
}
