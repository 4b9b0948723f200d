/*
 * Makes each body segment trail the one ahead of it. Start finds this segment's index in the
 * parent SnakeMovement's BodyParts list, and Update eases its position toward the previous entry
 * with SmoothDamp.
 */
using UnityEngine;

public class SnakeBody : MonoBehaviour
{
    #region Snake Management
    private SnakeMovement SM;
    private int myOrder;
    #endregion

    #region LFollow man
    private Transform head;
    /// <summary>
    /// SmoothDamp carries its speed between frames in this field, so it must persist on each
    /// segment rather than be a local variable.
    /// </summary>
    private Vector3 movementVelocity = Vector3.zero;
    /// <summary>
    /// This is roughly the time SmoothDamp takes to close the gap. Larger values give a looser,
    /// more lagging body.
    /// </summary>
    [Range(0f, 1f)]
    public float overTime = 0.5f;
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        SM = GetComponentInParent<SnakeMovement>();

        // If this object is not in BodyParts, myOrder stays 0 and the segment follows the first
        // entry.
        for(int i = 0; i < SM.BodyParts.Count; i++)
        {
            if(gameObject == SM.BodyParts[i].gameObject)
            {
                myOrder = i;
            }
        }
    }

    void Update()
    {
        if(myOrder == 0)       //head
        {
            transform.position = Vector3.SmoothDamp(transform.position, SM.BodyParts[0].position, ref movementVelocity, overTime);
        }
        else
        {
            transform.position = Vector3.SmoothDamp(transform.position, SM.BodyParts[myOrder - 1].position, ref movementVelocity, overTime);
        }
    }
}
