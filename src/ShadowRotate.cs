using UnityEngine;

public class ShadowRotate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This spins at a constant 20 degrees per second clockwise, independent of frame rate.
        transform.Rotate(new Vector3(0, 0, -20) * Time.deltaTime);
    }
}
