/*
 * Base class for interactable objects. Each enabled instance registers itself in a shared
 * dictionary keyed by its transform, and the static helpers search that registry for the nearest
 * one within reach and view angle. SelectAndInteract stores the result as CurrentSelected and
 * calls Interact when "Interaction" is released. Disabling removes the entry and clears the
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomInput;
using UnityEngine;

namespace Core.Interactions
{
    public abstract class AbstractInteraction : MonoBehaviour
    {
        public static AbstractInteraction CurrentSelected { get; set; }

        /// <summary>
        /// Only index 0 is used. Each transform maps to one interaction, so enabling a second
        /// component on the same transform replaces the first.
        /// </summary>
        public static List<Dictionary<Transform, AbstractInteraction>> Interactions =
            new List<Dictionary<Transform, AbstractInteraction>> { new Dictionary<Transform, AbstractInteraction>() };

        public abstract void Interact();

        public static void SelectAndInteract(Transform viewer, float reach, float angle)
        {
            CurrentSelected = FindNearest(viewer, reach, angle);

            if (CurrentSelected != null && CustomButton.IsButtonUp("Interaction"))
            {
                CurrentSelected.Interact();
            }
        }

        public static AbstractInteraction FindNearest(Transform viewer, float reach, float angle, Func<AbstractInteraction, bool> filter = null)
        {
            return PG.InFOV.Nearest(viewer, filter == null ? Interactions[0].Values : Interactions[0].Values.Where(filter), reach, angle);
        }

        protected virtual void OnEnable()
        {
            Interactions[0][transform] = this;
        }

        protected virtual void OnDisable()
        {
            AbstractInteraction registered;
            // If another component has since taken this transform's slot, its entry is left in
            // place.
            if (Interactions[0].TryGetValue(transform, out registered) && registered == this)
            {
                Interactions[0].Remove(transform);
            }

            if (CurrentSelected == this)
            {
                CurrentSelected = null;
            }
        }
    }
}
