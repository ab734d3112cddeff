using Core.Character.InputSpace;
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
        [SerializeField] private PlayerAutoHarvester _autoHarvester;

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

        private void LateUpdate()
        {
            if (IsButtonUp("AutoHarvest") && _autoHarvester != null)
            {
                _autoHarvester.enabled = !_autoHarvester.enabled;
            }
        }

        private static bool IsButtonUp(string name)
        {
            CustomButton button;
            return CustomButton.AllButtons1.TryGetValue(name, out button) && button.GetButtonUp();
        }
    }
}
