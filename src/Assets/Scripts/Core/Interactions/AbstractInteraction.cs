using System;
using System.Collections.Generic;
using CustomInput;
using UnityEngine;

namespace Core.Interactions
{
    public abstract class AbstractInteraction : MonoBehaviour
    {
        public static AbstractInteraction CurrentSelected { get; set; }

        public static List<Dictionary<Transform, AbstractInteraction>> Interactions =
            new List<Dictionary<Transform, AbstractInteraction>> { new Dictionary<Transform, AbstractInteraction>() };

        public abstract void Interact();

        public static void SelectAndInteract(Transform viewer, float reach, float angle)
        {
            CurrentSelected = FindNearest(viewer, reach, angle);

            CustomButton button;
            if (CurrentSelected != null &&
                CustomButton.AllButtons1.TryGetValue("Interaction", out button) && button.GetButtonUp())
            {
                CurrentSelected.Interact();
            }
        }

        public static AbstractInteraction FindNearest(Transform viewer, float reach, float angle, Func<AbstractInteraction, bool> filter = null)
        {
            AbstractInteraction nearest = null;
            float minDistance = reach * reach;
            foreach (var interaction in Interactions[0].Values)
            {
                if (filter != null && filter(interaction) == false)
                {
                    continue;
                }

                float distance = (interaction.transform.position - viewer.position).sqrMagnitude;
                if (distance <= minDistance && PG.InFOV.IsInFOVInAngles(viewer, interaction.transform, angle))
                {
                    minDistance = distance;
                    nearest = interaction;
                }
            }

            return nearest;
        }

        protected virtual void OnEnable()
        {
            Interactions[0][transform] = this;
        }

        protected virtual void OnDisable()
        {
            AbstractInteraction registered;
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
