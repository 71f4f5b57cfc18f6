/*
 * Heals a Player-tagged collider by 200 when it enters the trigger, then destroys this pickup.
 */
using UnityEngine;

public class Medical : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            other.gameObject.GetComponent<CoverShooter.CharacterHealth>().Heal(200);
            Destroy(gameObject);
        }
    }
}
