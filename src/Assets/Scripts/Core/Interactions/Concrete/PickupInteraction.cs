/*
 * On interaction, adds _count of _itemId to the player inventory, fires OnTutorPickup, then
 * disables and destroys the object.
 */
using System;
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Modules;
using UnityEngine;

namespace Core.Interactions.Concrete
{
    public class PickupInteraction : AbstractInteraction
    {
        public static Action OnTutorPickup;

        [SerializeField] private string _itemId = "res_stone";
        [SerializeField] private int _count = 1;

        public override void Interact()
        {
            UnitySharedLogic.Instance.SharedLogic.Get<PlayerInventoryModule>().Add(_itemId, _count);
            OnTutorPickup?.Invoke();
            // Disabling unregisters the component at once, whereas Destroy only applies at the end
            // of the frame.
            enabled = false;
            Destroy(gameObject);
        }
    }
}
