/*
 * Moves the object from WASD input through impulses that build up and decay, slowed while the
 * destabilizer manager reports mood 0. Update adds movementStrength to an impulse for each held
 * key, unless the found PlayerCharacter is in a dialog. DoMove then takes a movementDamping share
 * of each impulse as this frame's step and removes that share from the impulse, so movement eases
 * out after keys are released.
 */
using UnityEngine;

public class MovePlayer : MonoBehaviour
{
    public float movementStrength = 1;//how fast does the movement react to input? overall speed
    public float destabilizingFactor = 0.4f;//value between 0 and 1, represents speed mulitplier

    [Tooltip(" 0f-1f. smaller Numbers, more damping")]
    public float movementDamping = 0.8f;
    public Camera gameCam;

    private DestabilizerManager dsManager;
    private PlayerCharacter pc;

    private float xImpulse;
    private float yImpulse;

    void Awake()
    {
        gameCam = FindObjectOfType<Camera>();

    }

    // Start is called before the first frame update
    void Start()
    {
        dsManager = FindObjectOfType<DestabilizerManager>();
        pc = FindObjectOfType<PlayerCharacter>();

    }

    // Update is called once per frame
    void Update()
    {
        // Returning before DoMove leaves the stored impulses unchanged until the dialog ends.
        if(pc!=null && pc.isInDialog==true) {
            //dont move
            return;
        }

        if (Input.GetKey(KeyCode.W))
        {
            yImpulse+=movementStrength;
        }


        if (Input.GetKey(KeyCode.A))
        {
            xImpulse-=movementStrength;
        }

        if (Input.GetKey(KeyCode.S))
        {
            yImpulse-=movementStrength;
        }


        if (Input.GetKey(KeyCode.D))
        {
            xImpulse+=movementStrength;
        }


        DoMove();
    }

    private void DoMove()
    {
        float strafeX = xImpulse * movementDamping;
        float xImpulseDec = xImpulse - strafeX;
        // Removing the share normally keeps the sign, e.g. impulse 2 with damping 0.8 steps 1.6
        // and keeps 0.4; if the sign would flip, as with damping 1.5 (step 3, remainder -1), the
        // impulse is zeroed instead.
        if ((xImpulse > 0f && xImpulseDec < 0f) || (xImpulse< 0f && xImpulseDec > 0f))
        {
            xImpulse = 0f;
        } else
        {
            xImpulse-= strafeX;
        }
        
        float strafeY = yImpulse * movementDamping;
        float yImpulseDec = yImpulse - strafeY;
        if((yImpulse > 0f && yImpulseDec < 0f) || (yImpulse< 0f && yImpulseDec > 0f))
        {
            yImpulse = 0f;
        } else
        {
            yImpulse-= strafeY;
        }
           

        // Mood 0 scales the step by destabilizingFactor, e.g. 1.6 * 0.4 = 0.64 before deltaTime.
        float destFactor = 1;
        if(dsManager.GetCurrentMood() == 0)
        {
            destFactor = destabilizingFactor;
        }
         
        strafeX = strafeX * Time.deltaTime * destFactor;
        strafeY = strafeY * Time.deltaTime * destFactor;
        transform.Translate(new Vector3(strafeX, strafeY));
    }
}
