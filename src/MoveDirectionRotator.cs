using UnityEngine;

public class MoveDirectionRotator : MonoBehaviour
{
    //get the object whose child the pointer is
    //is used for the direction Of ghost staring at
    public GameObject objectToRotate;
    //speed of the rotation
    public float turnSpeed = 1.0f;
    
    //for different computionsd on the last frame
    private Vector3 lastPosition;
    //used to get the the movement directions of the ghost to set rotation vector later on
    private Vector3 direction;

    // Start is called before the first frame update
    void Start()
    {
        // Seeded here so the first Update sees zero movement and leaves the rotation as set.
        lastPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        direction = transform.position - lastPosition;
        // Skipped when not moving so the object keeps its last heading instead of snapping to
        // angle 0.
        if(direction != Vector3.zero)
        {
            // Rotate Ghost Image in the movement direction
            float angle = Mathf.Atan2(direction.y, direction.x) * 180.0f / Mathf.PI;
            //offset of 90 degrees
            angle += 90.0f;
            // Sets the rotation outright each frame; turnSpeed is not applied.
            objectToRotate.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }

        lastPosition = transform.position;
    }
}
