using UnityEngine;

/// <summary>
/// A horse's collision sphere; Horse moves Center along and counts Radius as the horse's front.
/// </summary>
public class Sphere2 : MonoBehaviour
{
    public Vector3 Center;
    public float Radius;
}
