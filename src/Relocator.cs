/*
 * When an object with a PlayerCharacter enters this trigger, moves that object to resetLocation's
 * position.
 */
using UnityEngine;

[RequireComponent (typeof(Collider2D))]
public class Relocator : MonoBehaviour
{
    public GameObject resetLocation;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("trigger");
        var pc = collision.GetComponent<PlayerCharacter>();
        if (pc != null)
        {
            pc.transform.position = resetLocation.transform.position;
        }
    }



}
