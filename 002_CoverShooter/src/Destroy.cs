/*
 * Any collider entering this trigger gets Heal(-2000) on its CharacterHealth.
 */
using CoverShooter;

using UnityEngine;

public class Destroy : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        other.gameObject.GetComponent<CharacterHealth>().Heal(-2000);
    }
}
