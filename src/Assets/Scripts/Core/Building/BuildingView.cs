/*
 * Building menu that lists every building definition, and every item whose id starts with
 * furniture_, as toggles in two content panels, with only the current tab's toggles interactable.
 * Build takes the selected interactable toggle and the free placement spot closest to the player's
 * facing within _viewAngle. It charges the cost from the player inventory and spawns a child
 * object there with a BuildUnit or, for furniture, a FurnUnit. Each toggle's object name carries
 * the definition id used to look it up again.
 */
using System.Collections.Generic;
using System.Linq;
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Items;
using UnityEngine;
using UnityEngine.UI;

namespace Core.Building
{
    public class BuildingView : MonoBehaviour
    {
        [SerializeField] private Transform _buildingContent;
        [SerializeField] private Transform _furnContent;
        [SerializeField] private Toggle _elementPrefab;
        [SerializeField] private ToggleGroup _group;
        [SerializeField] private Toggle _furnTab;
        [SerializeField] private Button _accessBuildButton;
        [SerializeField] private Button _closeButton;
        [SerializeField] private Transform[] _places;
        [SerializeField] private float _viewAngle = 60f;

        private readonly List<Toggle> _toggles = new List<Toggle>();

        private void Awake()
        {
            foreach (var building in Definitions.GetAll<BuildingDef>())
            {
                AddElement(_buildingContent, building.Id, building.NameKey);
            }
            foreach (var item in Definitions.GetAll<GameItem>().Where(i => i.Id.StartsWith("furniture_")))
            {
                AddElement(_furnContent, item.Id, item.NameKey);
            }
            _furnTab.onValueChanged.AddListener(SetFurnitureTab);
            // The tab's current state is applied once here, because the listener fires only on
            // later changes.
            SetFurnitureTab(_furnTab.isOn);
            _accessBuildButton.onClick.AddListener(Build);
            _closeButton.onClick.AddListener(() => gameObject.SetActive(false));
        }

        private void AddElement(Transform content, string id, string nameKey)
        {
            var toggle = Instantiate(_elementPrefab, content, false);
            toggle.name = id;
            toggle.group = _group;
            toggle.GetComponentInChildren<Text>(true).text = GameLocalization.Localize(nameKey);
            _toggles.Add(toggle);
        }

        private void SetFurnitureTab(bool isOn)
        {
            foreach (var toggle in _toggles)
            {
                // A toggle is interactable when its panel matches the tab: furniture toggles when
                // isOn is true, building toggles when it is false.
                toggle.interactable = (toggle.transform.parent == _furnContent) == isOn;
            }
        }

        private void Build()
        {
            var selected = _toggles.FirstOrDefault(t => t.isOn && t.interactable);
            var player = GameObject.FindGameObjectWithTag("Player").transform;
            // A spot is free when it has no children. Among free spots under _viewAngle degrees
            // from the player's flat forward direction, the smallest angle wins.
            var place = _places.Where(p => p.childCount == 0 && Angle(player, p) < _viewAngle).OrderBy(p => Angle(player, p)).FirstOrDefault();
            if (selected == null || place == null)
            {
                return;
            }
            var building = Definitions.Get<BuildingDef>(selected.name);
            // Furniture has no BuildingDef, so it costs one of its own item from the inventory.
            var cost = building != null ? building.Cost : new Dictionary<string, int> { { selected.name, 1 } };
            if (!UnitySharedLogic.Instance.SharedLogic.Get<ConcreteSharedLogic.src.Modules.PlayerInventoryModule>().TryRemove(cost))
            {
                return;
            }
            var unit = new GameObject(selected.name);
            unit.transform.SetParent(place, false);
            unit.AddComponent(building != null ? typeof(BuildUnit) : typeof(FurnUnit));
        }

        private static float Angle(Transform player, Transform place)
        {
            var direction = place.position - player.position;
            // Height is dropped so that only the horizontal turn counts.
            direction.y = 0;
            return Vector3.Angle(player.forward, direction);
        }
    }
}
