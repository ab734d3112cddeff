/*
 * Crafting window. On Awake it creates one button per craft recipe, labels it with the localized
 * product name, and records the clicked product id as CurrentSelected. The craft button finds the
 * first recipe for that product and adds the product when the player inventory can give up all
 * requirements. The rect getters expose individual elements to callers outside the view.
 */
using System.Collections.Generic;
using System.Linq;
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Items;
using ConcreteSharedLogic.src.Modules;
using SharedLogic.ConcreteSharedLogic.src.Items;
using UnityEngine;
using UnityEngine.UI;

namespace SimpleUI.Craft
{
    public class CraftView : MonoBehaviour
    {
        [SerializeField] private Transform _content;
        [SerializeField] private Button _elementPrefab;
        [SerializeField] private Button _craftButton;
        [SerializeField] private Button _closeButton;

        private readonly Dictionary<string, RectTransform> _elements = new Dictionary<string, RectTransform>();

        public string CurrentSelected { get; private set; }

        private void Awake()
        {
            foreach (var recipe in Definitions.GetAll<CraftRecipe>())
            {
                // Each click listener captures this per-recipe local, so clicking a button selects
                // that recipe's product.
                var productId = recipe.ProductId;
                var element = Instantiate(_elementPrefab, _content, false);
                element.name = productId;
                element.onClick.AddListener(() => CurrentSelected = productId);
                var label = element.GetComponentInChildren<Text>(true);
                var product = Definitions.Get<GameItem>(productId);
                // Without a Text child or a GameItem definition, the button keeps the prefab's
                // label.
                if (label != null && product != null)
                {
                    label.text = GameLocalization.Localize(product.NameKey);
                }
                // If two recipes share a product id, only the later button's rect is kept here,
                // though both buttons exist.
                _elements[productId] = element.GetComponent<RectTransform>();
            }
            _craftButton.onClick.AddListener(Craft);
            _closeButton.onClick.AddListener(() => global::SimpleUI.SimpleUI.Instance.Hide<CraftView>());
        }

        public RectTransform GetRectOf(string productId)
        {
            RectTransform rect;
            return _elements.TryGetValue(productId, out rect) ? rect : null;
        }

        public RectTransform GetRectOfCraftButton()
        {
            return _craftButton.GetComponent<RectTransform>();
        }

        public RectTransform GetCloseButtonRect()
        {
            return _closeButton.GetComponent<RectTransform>();
        }

        private void Craft()
        {
            // Matches on product id only, so when several recipes share a product, the first one
            // listed is used.
            var recipe = Definitions.GetAll<CraftRecipe>().FirstOrDefault(r => r.ProductId == CurrentSelected);
            // Nothing is crafted when no product is selected or no recipe matches.
            if (recipe == null)
            {
                return;
            }
            var inventory = UnitySharedLogic.Instance.SharedLogic.Get<PlayerInventoryModule>();
            // The product is added only when TryRemove succeeds.
            if (inventory.TryRemove(recipe.Requirements))
            {
                // Count is raised to at least 1, so a recipe with Count 0 still gives one item.
                inventory.Add(recipe.ProductId, Mathf.Max(1, recipe.Count));
            }
        }
    }
}
