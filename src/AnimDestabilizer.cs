/*
 * Swaps a sprite and an animator controller together whenever the shared mood state changes. In
 * Start it registers with the scene's DestabilizerManager, which then pushes each state index
 * through SetState. OnDestroy unregisters it so the manager stops calling a destroyed object.
 */
using UnityEngine;


public class AnimDestabilizer :MonoBehaviour, Destabilizee
{
    public RuntimeAnimatorController[] animControllers;
    public Sprite[] sprites;

    SpriteRenderer sRenderer;
    Animator animator;

    public bool SetState(int state)
    {
        // The bound comes from sprites alone, so animControllers needs at least as many entries
        // for the same index. A negative or too-large state changes nothing and returns false.
        if (state>=0 && state <= sprites.Length-1)
        {
            sRenderer.sprite = sprites[state];
            animator.runtimeAnimatorController = animControllers[state];
            return true;
        }

        return false;
    }
    void Start()
    {
        DestabilizerManager dm = FindObjectOfType<DestabilizerManager>();
        if (dm != null)
        {
            dm.RegisterDestabilizee(this);
        }
        else
        {
            Debug.LogError("Destabilizer not found");
        }

        sRenderer = GetComponent<SpriteRenderer>();
        if (sRenderer == null)
        {
            Debug.LogError("No SpriteRenderer found in SpriteDestabilizer: " + gameObject.name);
        }
        animator = GetComponent<Animator>();
        if (animator == null)
        {
            Debug.LogError("No Animato found in SpriteDestabilizer: " + gameObject.name);
        }

    }
    void OnDestroy()
    {
        {
            DestabilizerManager dm = FindObjectOfType<DestabilizerManager>();
            if (dm != null)
            {
                dm.UnRegisterDestabilizee(this);
            }
            else
            {
                Debug.LogError("Destabilizer not found while destroying Object");
            }
        }
    }
}
