/*
 * Moves one racer along x once Game.IsStarted is true, easing its speed toward a random target
 * that a coroutine re-rolls every 1.15–3.25 seconds. Each frame it moves the collision sphere,
 * scales animation speed to velocity and recomputes a 0–1 completion fraction. Game reads that
 * fraction to place horses and draw the minimap.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class Horse : MonoBehaviour
{
    public Color MinimapColor;

    [Range(1.75f, 4f)]
    public float Velocity;

    public string Name;

    private Vector3 newPos;

    private Animator animator;

    [SerializeField]
    private Game game;      // Link to game logic

    [SerializeField]
    private Sphere2 collisionSphere;

    [SerializeField]
    private TrackManager trackManager;


    [SerializeField]
    private float trackCompletionPercentage;

    private float newVelocity;

    private Vector3 startingPos;

    public float AnimationSpeedDelta = 0.5f;

    /// <summary>
    /// int.MaxValue means not yet placed; Game assigns the real place on finish.
    /// </summary>
    [Immutable]
    public int Place = int.MaxValue;

    public float TrackCompletionPercentage
    {
        get
        {
            return this.trackCompletionPercentage;
        }
    }

    // Use this for initialization
    void Start()
    {
        this.newPos = this.transform.position;
        this.animator = this.GetComponent<Animator>();

        StartCoroutine(velocityRandomizer());

        this.startingPos = this.transform.position;
    }

    void Update()
    {
        if (!this.game.IsStarted)
        {
            return;
        }

        // A lerp factor of 0.5 × deltaTime closes about 0.8% of the gap per frame at 60 fps, so
        // speed drifts rather than jumps.
        this.Velocity = Mathf.Lerp(this.Velocity, this.newVelocity, 0.5f * Time.deltaTime);

        newPos.x += this.Velocity * Time.deltaTime;
        this.transform.position = newPos;
        // Once past the track's width times the parent's x scale, the component disables itself
        // and stops moving and updating completion.
        if (this.transform.position.x >= (this.trackManager.TrackWidth * this.transform.parent.localScale.x))
        {
            this.enabled = false;
        }

        this.collisionSphere.Center = this.transform.position;

        this.animator.speed = this.Velocity * this.AnimationSpeedDelta;

        float distanceToFinish = GameObject.FindWithTag("FinishLine").transform.position.x - GameObject.FindWithTag("StartLine").transform.position.x;

        // Example: start line at x 0, finish at 20 and the horse at 9 with radius 1 gives (9 − 0 +
        // 1) / 20 = 0.5; the radius counts the sphere's leading edge.
        this.trackCompletionPercentage =
            (
                this.transform.position.x - GameObject.FindWithTag("StartLine").transform.position.x + this.collisionSphere.Radius
            )
            / (distanceToFinish);

        if (this.trackCompletionPercentage > 1)
        {
            this.trackCompletionPercentage = 1;
        }
        else if (this.trackCompletionPercentage < 0)
        {
            this.trackCompletionPercentage = 0;
        }

    }

    IEnumerator velocityRandomizer()
    {
        while (true)
        {
            this.newVelocity = Random.Range(1.75f, 4f);
            yield return new WaitForSeconds(Random.Range(1.15f, 3.25f));
        }
    }
}
