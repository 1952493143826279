using UnityEngine;

/// <summary>
/// Keeps the camera's x on the horse that Game hands it.
/// </summary>
public class CameraFollowHorse : MonoBehaviour
{
    public Transform HorseTransform;

    void Update()
    {
        if (HorseTransform == null)
            return;
        Vector3 position = transform.position;
        position.x = HorseTransform.position.x;
        transform.position = position;
    }
}
