/*
 * At start, and also in edit mode, lays the child sprites end to end from the first child's local
 * position and sums their widths into TrackWidth, which Horse uses as its stop distance.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TrackManager : MonoBehaviour
{
    [SerializeField]
    [Immutable]
    private float trackWidth;

    public float TrackWidth
    {
        get
        {
            return this.trackWidth;
        }
    }

    [Immutable]
    [SerializeField]
    private float partsCount;

    // Use this for initialization
    void Start()
    {
        this.trackWidth = 0;

        this.partsCount = this.transform.childCount;
        // Needs at least one child, each with a SpriteRenderer and sprite. Example: widths 4, 4
        // and 6 starting at x 0 place children at 0, 4 and 8 and give a width of 14.
        Vector2 curPos = this.transform.GetChild(0).localPosition;

        foreach (Transform childP in this.transform)
        {
            childP.localPosition = curPos;

            float tempWidth = childP.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
            curPos.x += tempWidth;

            this.trackWidth += tempWidth;
        }
    }
}
