/*
 * Pushes the attached Rigidbody2D straight up at 3 units per second, every frame.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

    public Rigidbody2D rb;	

	void Start () {
       
    }

    void Update()
    {
        GetComponent<Rigidbody2D>().velocity = Vector2.up * 3;
    }
}
