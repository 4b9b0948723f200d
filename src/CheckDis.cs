/*
 * Every frame, checks every object tagged Box, and when this object lies within 1.1 units of one
 * in 2D, logs the distance and dims its sprite.
 */
using UnityEngine;

public class CheckDis : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        GameObject[] box = GameObject.FindGameObjectsWithTag("Box");
        foreach (GameObject bo in box)
        {
            float dist = Vector2.Distance(transform.position, bo.transform.position);
            if(dist < 1.1f) 
            {
                Debug.Log(gameObject.name+"_"+dist);
                Debug.Log("Food Overlapping");
                // Alpha 100 of 255 leaves the sprite roughly 40% opaque.
                gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 100);
            }
        }
    }
}
