// Stand-in for the Cover Shooter asset's other classes: only what the game's scripts use. Combat,
// animation and AI are not rebuilt.
using System;
using UnityEngine;

namespace CoverShooter
{
    public class CharacterHealth : MonoBehaviour
    {
        public float Health = 100;
        public float MaxHealth = 100;

        public void Heal(float amount) => Health = Math.Clamp(Health + amount, 0, MaxHealth);
    }

    public struct WeaponDescription
    {
        public GameObject RightItem, RightHolster, LeftItem, LeftHolster, Shield;
    }

    public class CharacterMotor : MonoBehaviour
    {
        public bool IsEquipped;
        public WeaponDescription Weapon;
        public float FallSpeed = 10;

        // Gravity, or the parachute: a steady descent to the ground at y = 0.
        void Update()
        {
            var position = transform.position;
            if (position.y > 0)
                transform.position = new Vector3(position.x, Math.Max(0, position.y - FallSpeed * Time.deltaTime), position.z);
        }
    }

    public class Actor : MonoBehaviour
    {
        public int Side;
    }

    public class ThirdPersonCamera : MonoBehaviour
    {
        public CharacterMotor Target;
    }
}
