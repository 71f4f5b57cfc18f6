/*
 * At startup, hides the hand-held objects of each inventory weapon and shows its holsters, leaving
 * alone whatever belongs to the weapon the motor already has equipped. Only objects listed in the
 * inventory are touched.
 */
using UnityEngine;

namespace CoverShooter
{
    [RequireComponent(typeof(CharacterMotor))]
    public class CharacterInventory : MonoBehaviour
    {
        [Tooltip("All the weapons belonging in the inventory.")]
        public WeaponDescription[] Weapons;

        /// <summary>
        /// Runs once, so the starting visibility depends on motor.IsEquipped and motor.Weapon as
        /// they stand when Awake runs; later equips are not reflected here.
        /// </summary>
        void Awake()
        {
            var motor = GetComponent<CharacterMotor>();

            for (var i = 0; i < Weapons.Length; i++)
            {
                var item = Weapons[i];

                // Each slot is checked on its own: a null slot is skipped, and a slot matching the
                // same slot of the equipped weapon keeps its current active state.
                if (item.RightItem != null)
                {
                    if (!motor.IsEquipped || motor.Weapon.RightItem != item.RightItem)
                    {
                        item.RightItem.SetActive(false);
                    }
                }

                if (item.RightHolster != null)
                {
                    if (!motor.IsEquipped || motor.Weapon.RightHolster != item.RightHolster)
                    {
                        item.RightHolster.SetActive(true);
                    }
                }

                if (item.LeftItem != null)
                {
                    if (!motor.IsEquipped || motor.Weapon.LeftItem != item.LeftItem)
                    {
                        item.LeftItem.SetActive(false);
                    }
                }

                if (item.LeftHolster != null)
                {
                    if (!motor.IsEquipped || motor.Weapon.LeftHolster != item.LeftHolster)
                    {
                        item.LeftHolster.SetActive(true);
                    }
                }

                // Shields are handled like hand items and are hidden unless they belong to the
                // equipped weapon.
                if (item.Shield != null)
                {
                    if (!motor.IsEquipped || motor.Weapon.Shield != item.Shield)
                    {
                        item.Shield.SetActive(false);
                    }
                }
            }
        }
    }
}
