/*
 * Each frame eases the object toward the player snake's head by a fraction of Time.deltaTime * 3.
 * Within one unit of the snake's first child it hides its trail and sprite.
 */
using UnityEngine;

public class PowerAchieve : MonoBehaviour
{
    Vector3 startMousePos;
    Vector3 startPos;
    void Update()
    {
        transform.position = Vector2.Lerp(transform.position, SnakeMovement.Inst.BodyParts[0].position, Time.deltaTime * 3);
        float disToTarget = Vector2.Distance(transform.position, SnakeMovement.Inst.transform.GetChild(0).position);
        if (disToTarget < 1)
        {
            transform.GetComponent<TrailRenderer>().enabled = false;
            transform.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
