/*
 * Makes a barrel explode when the player car hits it hard. It damages the car, replays a shared
 * blast effect at its own position, announces itself through the static OnBlast event, and then
 * hides and stops colliding.
 */
using UnityEngine;

public class BarrelScript : MonoBehaviour
{
    /// <summary>
    /// The event is static, so one subscription hears every barrel in the scene.
    /// </summary>
    public delegate void OnBlasted(GameObject obj);
    public static event OnBlasted OnBlast;

    public ParticleSystem barrelBlast;
    MeshRenderer barrelMesh;
    BoxCollider barrelCollider;

    private void Awake()
    {
        barrelMesh = GetComponentInChildren<MeshRenderer>();
        barrelCollider = GetComponent<BoxCollider>();
    }
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Relative speed must exceed 20; a contact at exactly 20 does nothing.
            if (other.relativeVelocity.magnitude > 20)
            {
                CarHealth otherCarHealth = other.gameObject.GetComponent<CarHealth>();
                if(otherCarHealth != null)
                {
                    otherCarHealth.TakeDamage(20);
                }
                barrelBlast.transform.position = this.transform.position;
                // Stopping first restarts the effect even if it is still playing from an earlier
                // blast.
                barrelBlast.Stop();
                barrelBlast.Play();

                // Raised only when something listens.
                if (OnBlast != null)
                {
                    OnBlast(this.gameObject);
                }
                // Turning off the mesh and the collider keeps the object alive but ends further
                // collisions, so it cannot blast again while they stay off.
                barrelMesh.enabled = false;
                barrelCollider.enabled = false;
            }
        }
    }
}
