/*
 * Makes the camera follow the target vertically. Each physics step it aims at its starting
 * position, raised by the target's height minus half the orthographic size, and moves part of the
 * way there. Start must run first to record that starting position and size.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{

    public Transform target;
    Vector3 initialCameraPos;
    float orthographicSize;

    private Vector3 _velocity = Vector3.zero;
    public float interpVelocity;
    public float minDistance;
    public float followDistance;
    public Vector3 offset;
    Vector3 targetPos;
    // Start is called before the first frame update
    void Start()
    {
        initialCameraPos = transform.position;
        orthographicSize = Camera.main.orthographicSize;
        targetPos = transform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {

    }

    void FixedUpdate()
    {
        if (target)
        {
            Vector3 posNoZ = transform.position;
            posNoZ.z = target.transform.position.z;

            Vector3 targetDirection = (initialCameraPos + new Vector3(0, target.position.y - orthographicSize / 2, 0) - posNoZ);

            interpVelocity = targetDirection.magnitude * 5.0f;

            // The speed is five times the gap, so each step covers 5 × deltaTime of it. With a
            // 2-unit gap and a deltaTime of 0.02, the camera moves 0.2 units.
            targetPos = transform.position + (targetDirection.normalized * interpVelocity * Time.deltaTime);


            transform.position = Vector3.Lerp(transform.position, targetPos, 100f);
        }
    }

}
