/*
 * Reports whether the building UI object is active in itself and can switch it on; activeSelf
 * ignores whether the parent is active.
 */
using UnityEngine;

namespace Tutorial
{
    public class BuildingShower : MonoBehaviour
    {
        [SerializeField] private GameObject _buildingUI;

        public BuildingUIState GetBuildingUIState()
        {
            return _buildingUI.activeSelf ? BuildingUIState.Show : BuildingUIState.Hide;
        }

        public void Show()
        {
            _buildingUI.SetActive(true);
        }
    }
}
