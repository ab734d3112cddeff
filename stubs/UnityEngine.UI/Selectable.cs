// Stand-in for Unity UI (UnityEngine.UI): the base of controls the player can operate.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool _interactable = true;

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }

        public virtual bool IsInteractable()
        {
            return _interactable;
        }
    }
}
