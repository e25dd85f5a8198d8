/*
 * Shows the moving object and plays audio while this transform's position changes between frames,
 * and restores the standing object and stops audio on the first frame it stays still.
 */
using UnityEngine;

public class MoveAnimToggler : MonoBehaviour
{

    /// <summary>
    /// Starts at zero, so an object not at the origin counts as moving on its first frame.
    /// </summary>
    private Vector3 previousPos;
    private bool isMoving = false;
    public GameObject standingObject;
    public GameObject movingObject;
    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position!=previousPos && isMoving==false) {
            audioSource.Play();
            movingObject.SetActive(true);
            standingObject.SetActive(false);
            isMoving = true;
        } else if (transform.position == previousPos && isMoving==true)
        {

            audioSource.Stop();
            movingObject.SetActive(false);
            standingObject.SetActive(true);
            isMoving = false;
        }

        // Stored after the checks so the next frame compares against this frame's position.
        previousPos = transform.position;

    }
}
