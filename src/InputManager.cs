/*
 * Each physics step, turns a finger drag or a left-mouse drag into a world-space segment. It moves
 * a trail and a particle effect to the pointer, then linecasts the segment against the mask so
 * that each Rope hit is cut at its contact point. Touch devices use the first touch and its delta,
 * while mouse input keeps the previous position between steps. Awake expects the first child to be
 * the trail and the second child to hold a ParticleSystem.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
    public LayerMask mask;
    /// <summary>
    /// Reused buffer, so at most three hits are reported per step.
    /// </summary>
    RaycastHit2D[] hits = new RaycastHit2D[3];
    Touch t;
    Camera cam;
    Vector2 mousePos, lastMousePos;
    Vector2[] inputs;
    Transform trailPos;
    ParticleSystem partPos;
    void Awake()
    {
        inputs = new Vector2[2];
        cam = Camera.main;
        trailPos = transform.GetChild(0);
        partPos = transform.GetChild(1).GetComponent<ParticleSystem>();

    }

    /// <summary>
    /// Sets the static id to 1002 and then calls ChaPingShow once when the scene starts.
    /// </summary>
    private void Start()
    {
        Android_Unity_Ads.ChaPing_Id = 1002;
        Android_Unity_Ads.ChaPingShow();
    }

    void FixedUpdate()  
    {
        if (Input.touchSupported)
        {
            if (Input.touchCount == 0)
                return;
            t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Moved)
            {
                // The segment runs from the touch's previous position to its current one.
                inputs[0] = cam.ScreenToWorldPoint(t.position - t.deltaPosition);
                inputs[1] = cam.ScreenToWorldPoint(t.position);
                trailPos.position = inputs[1];

                SwipeCollisionDetect();
                partPos.Play();
                partPos.transform.position = cam.ScreenToWorldPoint(t.position);
                // Z is set to 0, because ScreenToWorldPoint gives the camera's depth for a screen
                // point with z 0.
                partPos.transform.position = new Vector3(partPos.transform.position.x, partPos.transform.position.y, 0);

            }
            // A stationary touch also stops the particles.
            if (t.phase == TouchPhase.Canceled|| t.phase == TouchPhase.Ended || t.phase == TouchPhase.Stationary)
            {
                partPos.Stop();
            }
           
        }
        else
        {
            mousePos = Input.mousePosition;

            if (Input.GetMouseButton(0) && mousePos != lastMousePos)
            {
                inputs[0] = cam.ScreenToWorldPoint(lastMousePos);
                inputs[1] = cam.ScreenToWorldPoint(mousePos);
                trailPos.position = inputs[1];
                partPos.Play();
                partPos.transform.position = cam.ScreenToWorldPoint(mousePos);
                partPos.transform.position = new Vector3(partPos.transform.position.x, partPos.transform.position.y, 0);
                SwipeCollisionDetect();


            }
            // Updated every step, even while the button is up, so a new press starts its segment
            // from the latest position.
            lastMousePos = mousePos;
            if (!Input.GetMouseButton(0))
            {
                partPos.Stop();

            }
        }
    }

    void SwipeCollisionDetect()
    {
        // Only colliders on mask count, and each collider hit must carry a Rope component.
        int hit = Physics2D.LinecastNonAlloc(inputs[0], inputs[1], hits, mask);
        if (hit > 0)
        {
            for (int i = 0; i < hit; i++)
                hits[i].collider.GetComponent<Rope>().Break(hits[i].point);

            // One cut sound plays per step, however many ropes were hit.
            if (AudioManger._AudioInstance != null)
            {
                AudioManger._AudioInstance.Cut.Play();

            }
        }
    }
}
