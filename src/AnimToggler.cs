/*
 * Swaps between a standing and a talking object, starting or stopping the attached AudioSource,
 * when the flag set through SetIsTalking changes. Update compares the flag with its value from the
 * previous frame, so each change acts once and repeated calls with the same value do nothing.
 */
using UnityEngine;

public class AnimToggler : MonoBehaviour
{
    private  bool isTalking = false;
    private bool prevIsTalking;
    public GameObject standingObject;
    public GameObject talkingObject;
    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource =GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(prevIsTalking==false && isTalking == true) {
            if(audioSource!=null) {
                audioSource.Play();
            }

            talkingObject.SetActive(true);
            standingObject.SetActive(false);
            isTalking = true;
        }

        if(prevIsTalking==true && isTalking == false) {
            if(audioSource!=null) {
                audioSource.Stop();
    
            }

            talkingObject.SetActive(false);
            standingObject.SetActive(true);
            isTalking = false;
        }

        // Recording the flag after both checks lets the next frame react only to a change, not to
        // a held state.
        prevIsTalking = isTalking;
    }

    public void SetIsTalking(bool isTalking)
    {
        this.isTalking = isTalking;
    }
}
