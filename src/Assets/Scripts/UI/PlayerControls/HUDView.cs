using CustomInput;
using SimpleUI.Craft;
using SimpleUI.Inventory;
using Tutorial;
using UnityEngine;

namespace UI.PlayerControls
{
    public class HUDView : MonoBehaviour
    {
        public RectTransform TutorEyeHole;
        public RectTransform TutorMoveHole;

        [SerializeField] private BuildingShower _buildingShower;

        private void Update()
        {
            if (IsButtonUp("Inventory"))
            {
                SimpleUI.SimpleUI.Instance.GetOrCreate<InventoryView>().ShowWtihPlayerDoll();
            }
            if (IsButtonUp("Craft"))
            {
                SimpleUI.SimpleUI.Instance.Show<CraftView>();
            }
            if (IsButtonUp("Build") && _buildingShower != null)
            {
                _buildingShower.Show();
            }
        }

        private static bool IsButtonUp(string name)
        {
            CustomButton button;
            return CustomButton.AllButtons1.TryGetValue(name, out button) && button.GetButtonUp();
        }
    }
}
