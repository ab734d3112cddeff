/*
 * Keeps a registry of named scene objects and spawns the tutorial's marker objects. The registry
 * holds entries from a serialized list plus entries added at runtime through AddUnit, and
 * GetTargetObj returns the first entry whose name matches, or null. CreateTarget instantiates a
 * marker and, when the marker has a parent, also a ground effect placed by a downward raycast.
 * Every spawned object is tracked so that DeleteAllTargets can destroy them together.
 */
using System;
using Core.Character.FirstPersonHands;
using Core.Interactions.Concrete;
using UnityEngine;
using UnityEngine.Serialization;

namespace Tutorial
{
    public class TargetManager : MonoBehaviour
    {
        #region Fields

        [SerializeField] private System.Collections.Generic.List<TargetUnit> _targetUnits;
        [SerializeField] private GameObject _tutTargetPref;
        [SerializeField] private GameObject _tutEffectPrefs;

        /// <summary>
        /// Holds both markers and effects so that DeleteAllTargets can destroy them in one pass.
        /// </summary>
        private System.Collections.Generic.List<GameObject> _tutTargetObjects = new System.Collections.Generic.List<GameObject>();

        #endregion

        /// <summary>
        /// Duplicates are not rejected. Because lookups return the earliest match, a later entry
        /// with an existing name is never returned.
        /// </summary>
        public void AddUnit(string unitName, GameObject obj)
        {
            TargetUnit targetUnit = new TargetUnit(unitName, obj);
            _targetUnits.Add(targetUnit);
        }

        public GameObject GetTargetObj(string name)
        {
            TargetUnit targetUnit = GetTargetUnit(name);
            if (targetUnit != null)
            {
                return targetUnit.GetTargetObj();
            }

            return null;
        }

        #region Privat

        /// <summary>
        /// This is a linear scan in list order using string.Equals, which is ordinal and
        /// case-sensitive.
        /// </summary>
        private TargetUnit GetTargetUnit(string name)
        {
            for (int i = 0; i < _targetUnits.Count; i++)
            {
                if (_targetUnits[i].IsCorrectTarget(name))
                {
                    return _targetUnits[i];
                }
            }

            return null;
        }

        #endregion

        public void CreateTarget(Vector3 pos, Transform parent)
        {
            GameObject target = Instantiate(_tutTargetPref);
            target.transform.position = pos;
            target.transform.SetParent(parent);
            // SetParent keeps the world position. This line then zeroes the local x and z, so the
            // marker sits centered over the parent's origin at the height given by pos.
            target.transform.localPosition = new Vector3(0, target.transform.localPosition.y, 0);
            _tutTargetObjects.Add(target);
            // A marker without a parent gets no ground effect.
            if (parent == null)
            {
                return;
            }

            GameObject eff = Instantiate(_tutEffectPrefs);
            RaycastHit hit = new RaycastHit();
            // Casts 10 units straight down from the marker position, hitting only the "Island"
            // layer and ignoring triggers, to find the ground point for the effect.
            Physics.Raycast(pos, -Vector3.up, out hit, 10, LayerMask.GetMask("Island"), QueryTriggerInteraction.Ignore);
            eff.transform.position = hit.point;
            eff.transform.SetParent(parent);
            eff.transform.localPosition = new Vector3(0, eff.transform.localPosition.y, 0);
            // The effect takes the parent's Euler angles with -90 degrees added on x.
            eff.transform.eulerAngles = parent.eulerAngles + new Vector3(-90, 0, 0);
            _tutTargetObjects.Add(eff);
        }

        public void DeleteAllTargets()
        {
            for (int i = 0; i < _tutTargetObjects.Count; i++)
            {
                Destroy(_tutTargetObjects[i]);
            }

            // Clearing the list after destroying the objects keeps later calls from touching
            // objects that are already destroyed.
            _tutTargetObjects.Clear();
        }

        /// <summary>
        /// This is a serializable name-to-object pair, so entries can be set in the Inspector as
        /// well as created by AddUnit.
        /// </summary>
        [Serializable]
        private class TargetUnit
        {
            [SerializeField] private string _name;
            [SerializeField] private GameObject _targetObj;

            public TargetUnit(string name, GameObject obj)
            {
                _name = name;
                _targetObj = obj;
            }

            public bool IsCorrectTarget(string name)
            {
                return _name.Equals(name);
            }

            public GameObject GetTargetObj()
            {
                return _targetObj;
            }
        }
    }
}
