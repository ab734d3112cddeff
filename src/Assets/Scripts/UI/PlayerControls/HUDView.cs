/*
 * Polls named CustomButton releases each frame: Inventory asks the SimpleUI singleton for the
 * InventoryView and calls ShowWtihPlayerDoll, Craft activates the CraftView, and Build calls Show
 * on the BuildingShower when one is assigned. AutoHarvest, read in LateUpdate, flips whether the
 * PlayerAutoHarvester component is enabled when one is assigned.
 */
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
            if (CustomButton.IsButtonUp("Inventory"))
            {
                SimpleUI.SimpleUI.Instance.GetOrCreate<InventoryView>().ShowWtihPlayerDoll();
            }
            if (CustomButton.IsButtonUp("Craft"))
            {
                SimpleUI.SimpleUI.Instance.Show<CraftView>();
            }
            if (CustomButton.IsButtonUp("Build") && _buildingShower != null)
            {
                _buildingShower.Show();
            }
        }

        private void LateUpdate()
        {
            if (CustomButton.IsButtonUp("AutoHarvest") && _autoHarvester != null)
            {
                // Flipping enabled stops or resumes that component's Update and similar callbacks.
                _autoHarvester.enabled = !_autoHarvester.enabled;
            }
        }
    }
}
