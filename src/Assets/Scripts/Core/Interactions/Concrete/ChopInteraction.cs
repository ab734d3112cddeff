/*
 * Each interaction chops the InteractableIslandObject on the same object and fires OnTutorChop.
 * Once Chop reports zero or fewer remaining, the player receives _count of _itemId, and the object
 * is removed through IDestoryable if it has one, or destroyed otherwise.
 */
using System;
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Modules;
using Core.Environments;
using UnityEngine;

namespace Core.Interactions.Concrete
{
    public class ChopInteraction : AbstractInteraction
    {
        public static Action OnTutorChop;

        [SerializeField] private Transform _lookAtTarget;
        [SerializeField] private string _itemId = "res_wood";
        [SerializeField] private int _count = 3;

        public Transform LookAtTarget => _lookAtTarget != null ? _lookAtTarget : transform;

        public override void Interact()
        {
            int remaining = GetComponent<InteractableIslandObject>().Chop();
            OnTutorChop?.Invoke();
            if (remaining > 0)
            {
                return;
            }

            UnitySharedLogic.Instance.SharedLogic.Get<PlayerInventoryModule>().Add(_itemId, _count);
            // Disabling first unregisters the component, so it cannot be selected again before
            // destruction takes effect.
            enabled = false;
            var destoryable = GetComponent<IDestoryable>();
            if (destoryable != null)
            {
                destoryable.DestroyThis();
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
