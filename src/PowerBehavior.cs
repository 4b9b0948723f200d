/*
 * On start, removes this object when it lies within 1.1 units of any object tagged Box, SimpleBox
 * or Food. Because Destroy is deferred to the end of the frame, the remaining loops still run
 * after a match, and several matches only request the same removal again.
 */
using UnityEngine;

public class PowerBehavior : MonoBehaviour
{
    void Start()
    {
        var go = GameObject.FindGameObjectsWithTag("Box");
        foreach (GameObject obj in go)
        {
            float distance_To_Target = Vector2.Distance(transform.position, obj.transform.position);
            if (distance_To_Target < 1.1f)
            {
                Destroy(gameObject);
            }
        }

        var go2 = GameObject.FindGameObjectsWithTag("SimpleBox");
        foreach (GameObject obj in go2)
        {
            float distance_To_Target = Vector2.Distance(transform.position, obj.transform.position);
            if (distance_To_Target < 1.1f)
            {
                Destroy(gameObject);
            }
        }

        var go3 = GameObject.FindGameObjectsWithTag("Food");
        foreach (GameObject obj in go3)
        {
            float distance_To_Target = Vector2.Distance(transform.position, obj.transform.position);
            if (distance_To_Target < 1.1f)
            {
                Destroy(gameObject);
            }
        }
    }
}
