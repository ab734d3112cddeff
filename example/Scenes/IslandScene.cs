/*
 * The "island" scene is built entirely from code. Build creates the player and camera, pickups and
 * trees, and tutorial target points. It then builds a HUD of buttons, the building UI, and
 * tutorial managers wired to all of these. Next come inventory, craft, shop and dialog views, and
 * the WayNotifier and tutor pirate prefabs, before BuildMobs and BuildExtras run. Order matters
 * because later steps find earlier objects by name, such as BuildingPlace_* and AutoHarvester, or
 * by index into the buttons list. Ui, Asset, Scroll and Elements are small factories for inactive
 * panels, prefab-like assets, scroll chains and inventory grids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ConcreteSharedLogic.src;
using Core.Building;
using Core.Character;
using Core.Character.AI;
using Core.Character.FirstPersonHands;
using Core.Character.InputSpace;
using Core.Environments;
using Core.Interactions;
using Core.Interactions.Concrete;
using Core.Noize;
using Core.Quayside;
using CustomInput;
using Pathfinding;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using SimpleUI.Craft;
using SimpleUI.Inventory;
using Tutorial;
using UI.PlayerControls;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class IslandScene
    {
        /// <summary>
        /// Positions in this array are used as indices below: 0 Joystick gets the pad, 6 Build and
        /// 7 Attack go to the tutorial. Reordering it rewires those.
        /// </summary>
        private static readonly string[] _buttons = { "Joystick", "Touchpad", "Action", "Interaction", "Inventory", "Craft", "Build", "Attack", "AutoBody", "AutoHarvest", "Sit", "Sneak", "Auto", "Shop", "Aiming", "FastSlot", "Quest", "QuestPanel", "Raft" };

        [Scene("island")]
        public static void Build()
        {
            Add<UnitySharedLogic>(Obj("SharedLogic"));
            Add<AstarPath>(Obj("AstarPath"), ("width", 200), ("depth", 200));
            var player = Obj("Player");
            player.tag = "Player";
            // The camera is a child of the player at eye height 1.7 and carries the MainCamera
            // tag.
            var camera = Obj("MainCamera", player.transform, new Vector3(0, 1.7f, 0));
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            Add<FirstPersonControl>(player, ("_camera", camera.transform));
            Add<FPTargetFinder>(player);
            Add<InteractionDetector>(player);
            Add<PlayerHealth>(player);
            Add<PlayerAttack>(player);
            Add<PlayerNoize>(player);
            // The harvester starts disabled, and HUDView receives it later by looking up its name.
            Add<PlayerAutoHarvester>(Obj("AutoHarvester", player.transform)).enabled = false;

            var chest = Obj("StartChest", null, new Vector3(0, 0, 10));
            Add<BoxInteraction>(chest, ("_dropId", "drop_start_chest"));
            // Each tree gets a LookAt child 1.5 units up as its chop look-at target.
            foreach (var (x, z, i) in new[] { (-10, 20, 0), (10, 24, 1), (0, 30, 2) })
            {
                var tree = Obj("Tree_" + i, null, new Vector3(x, 0, z));
                Add<InteractableIslandObject>(tree);
                Add<TreeBreaker>(tree);
                Add<ChopInteraction>(tree, ("_lookAtTarget", Obj("LookAt", tree.transform, new Vector3(0, 1.5f, 0)).transform));
            }
            foreach (var (x, z, i) in new[] { (6, 14, 0), (-7, 12, 1), (3, 20, 2) })
            {
                Add<PickupInteraction>(Obj("Stone_" + i, null, new Vector3(x, 0, z)));
            }
            // TargetUnit is a non-public nested type, so it is fetched by reflection and
            // instantiated through New.
            var unit = typeof(TargetManager).GetNestedType("TargetUnit", BindingFlags.NonPublic);
            var targets = new List<object> { New(unit, ("_name", "StartChest"), ("_targetObj", chest)) };
            // The five building places are offsets of 4 around (-10,0,-4): 0 at (-10,0,-4), 1 at
            // (-10,0,0), 2 at (-6,0,-4), 3 at (-10,0,-8), 4 at (-14,0,-4).
            var places = new[] { ("EnemySpawnPlace", new Vector3(0, 0, 35)), ("BuildingPlace_Chest", new Vector3(-13, 0, -7)) }
                .Concat(new[] { (0, 0), (0, 4), (4, 0), (0, -4), (-4, 0) }.Select((d, i) => ("BuildingPlace_" + i, new Vector3(-10 + d.Item1, 0, -4 + d.Item2))));
            foreach (var (name, pos) in places)
            {
                // Each place becomes both a scene object and a target unit named after it.
                targets.Add(New(unit, ("_name", name), ("_targetObj", Obj(name, null, pos))));
            }
            foreach (var (x, z, i) in new[] { (-11.5f, -2.5f, 0), (-8.5f, -2.5f, 1), (-8.5f, -5.5f, 2) })
            {
                Add<PickupInteraction>(Obj("Fiber_" + i, null, new Vector3(x, 0, z)), ("_itemId", "res_fiber"));
            }

            var ui = Obj("SimpleUI");
            Add<SimpleUI.SimpleUI>(ui);
            var hud = Rect("HUD", ui.transform).gameObject;
            // Each button is a child rect of the HUD with a CustomButton, and the list keeps its
            // GameObject.
            var buttons = _buttons.Select(n => Add<CustomButton>(Rect(n, hud.transform).gameObject).gameObject).ToList();
            // The pad is offset (-700,-300) under the Joystick button, with its knob 60 above it.
            var pad = Rect("JoystickPad", buttons[0].transform, new Vector3(-700, -300, 0));
            Add<CustomJoyStick>(pad.gameObject);
            Rect("JoystickKnob", pad, new Vector3(0, 60, 0));
            var panel = Ui("TutMessage", hud.transform, false);
            var buildingUi = Ui("BuildingUI", ui.transform, false);
            var accessBuild = Btn("AccessBuild", buildingUi.transform);
            var closeBuild = Btn("CloseBuild", buildingUi.transform);
            var furnTab = Rect("FurnTab", buildingUi.transform);
            var buildingList = Rect("BuildingList", buildingUi.transform);
            var furnList = Rect("FurnList", buildingUi.transform);
            Rect("FurnScrollbar", furnList);
            var buildElement = Asset("BuildElement", typeof(Toggle));
            Txt("Label", buildElement.transform);
            // _places uses Chest and 1–4, so BuildingPlace_0 serves only as a tutorial target. The
            // Find calls run when the sequence is enumerated, immediately if To converts it to an
            // array or list.
            Add<BuildingView>(buildingUi, ("_buildingContent", Scroll(buildingList, "Building")), ("_furnContent", Scroll(furnList, "Furn")), ("_elementPrefab", buildElement),
                ("_group", buildingUi.AddComponent<ToggleGroup>()), ("_furnTab", furnTab.gameObject.AddComponent<Toggle>()), ("_accessBuildButton", accessBuild), ("_closeButton", closeBuild),
                ("_places", new[] { "Chest", "1", "2", "3", "4" }.Select(n => PlayerLoop.Find("BuildingPlace_" + n).transform)));

            var tutorial = Obj("Tutorial");
            // One BuildingShower is shared by HUDView and TutorialManager.
            var shower = Add<BuildingShower>(hud, ("_buildingUI", buildingUi));
            Add<HUDView>(hud, ("TutorEyeHole", Ui("TutorEyeHole", hud.transform, false)), ("TutorMoveHole", Ui("TutorMoveHole", hud.transform, false)), ("_buildingShower", shower), ("_autoHarvester", PlayerLoop.Find("AutoHarvester")));
            var border = typeof(BorderManager).GetNestedType("BorderUnit", BindingFlags.NonPublic);
            // Each sub-manager is added to the same Tutorial object and passed in. The first
            // border unit pairs the default step with a spawn point, and the second pairs
            // MoveControlToChest with a border at z = 16.
            Add<TutorialManager>(tutorial,
                ("_buttonsManager", Add<ButtonsManager>(tutorial, ("_buttons", buttons), ("_highlight", Ui("Highlight", hud.transform, false)))),
                ("_gestureManager", Add<GestureManager>(tutorial, ("_swipeGesturePref", Asset("SwipeGesture")), ("_moveGesturePref", Asset("MoveGesture")), ("_buttonGesturePref", Asset("ButtonGesture")))),
                ("_targetManager", Add<TargetManager>(tutorial, ("_targetUnits", targets), ("_tutTargetPref", Asset("TutTarget", typeof(TargetMoverRotator))), ("_tutEffectPrefs", Asset("TutEffect")))),
                ("_tutMessageManager", Add<TutMessageManager>(tutorial, ("_panel", panel), ("_text", Txt("TutText", panel.transform)))),
                ("_borderManager", Add<BorderManager>(tutorial, ("_borderUnits", new[]
                {
                    New(border, ("Step", default(TutorialStep)), ("_spawnPoint", Obj("PlayerSpawn").transform)),
                    New(border, ("Step", TutorialStep.MoveControlToChest), ("_borderObj", Obj("ChestBorder", null, new Vector3(0, 0, 16))))
                }))),
                ("_buildingShower", shower),
                ("BuildingScrollViewRect", buildingList), ("FurnScrollViewRect", furnList),
                ("AccessBuildButtonRect", accessBuild), ("CloseBuildButtonRect", closeBuild), ("FurnRect", furnTab),
                ("BuildButtonRect", buttons[6]), ("AttackButtonRect", buttons[7]));

            // The modal blocker panel starts inactive.
            Add<ModalBlockerUI>(Ui("ModalBlocker", ui.transform, false));
            BuildInventory(ui.transform);
            var craft = Ui("CraftView", ui.transform, false);
            var element = Asset("RecipeElement", typeof(Image), typeof(Button));
            Txt("Label", element.transform);
            Add<CraftView>(craft, ("_content", Rect("Content", craft.transform)), ("_elementPrefab", element), ("_craftButton", Btn("CraftButton", craft.transform)), ("_closeButton", Btn("CraftClose", craft.transform)));
            var shop = Add<ShopManagerUI>(Ui("ShopView", ui.transform, false));
            Rect("ShopToggle", shop.transform).gameObject.AddComponent<Toggle>();
            var dialog = Ui("YesNoDialog", ui.transform, false);
            var ok = Btn("OkButton", dialog.transform);
            // The OK text is a child of the OK button.
            Add<SimpleUI.YesNoDialog.YesNoDialog>(dialog, ("_title", Txt("Title", dialog.transform)), ("_text", Txt("Text", dialog.transform)), ("_okText", Txt("OkText", ok.transform)), ("_okButton", ok));

            Add<WayNotifier>(Prefab("WayNotifier"));
            var tutor = Prefab("Mobs/Pirate_Tutor");
            // The tutor's head bone is a child placed 1.7 up.
            MobAnimator(tutor, "MoveSpeed Vert Hor AttackID AttackSpeed", "isAttack", "Death").SetBone(HumanBodyBones.Head, Obj("Head", tutor.transform, new Vector3(0, 1.7f, 0)).transform);
            foreach (var type in new[] { typeof(CharacterMover), typeof(CharacterAttacker), typeof(MoveStyleManager), typeof(AIPath), typeof(AIDestinationSetter), typeof(DieController), typeof(HumanoidTutorInput) })
            {
                tutor.AddComponent(type);
            }
            Add<TutorIslandMob>(tutor, ("_dropId", "drop_pirate_tutor"), ("_simpleMeshes", new[] { Obj("Mesh", tutor.transform) }), ("_outlineMeshes", new[] { Obj("Outline", tutor.transform) }));
            // BuildExtras runs last so it can find objects created above by name.
            BuildMobs();
            BuildExtras();
        }

        static partial void BuildMobs();

        static partial void BuildExtras();

        /// <summary>
        /// One sample element is fully wired and then shared by both element controllers. The view
        /// also holds a player doll, an other-storage panel and one equipment slot per EquipType
        /// value.
        /// </summary>
        private static void BuildInventory(Transform ui)
        {
            var view = Ui("InventoryView", ui, false);
            var sample = Asset("Element", typeof(InventoryElement), typeof(UIGameItemTouchHandler));
            var active = Img("Active", sample.transform);
            var durability = Rect("Durability", active.transform);
            foreach (var (field, value) in new (string, object)[] { ("_icon", Img("Icon", active.transform)), ("_count", Txt("Count", active.transform)), ("_durabilityGo", durability), ("_durabilityImage", Img("Fill", durability)),
                ("_activeState", active), ("_inActiveState", Img("Inactive", sample.transform)), ("_setSelectedImage", Img("Selected", sample.transform)), ("_touchHandler", sample) })
            {
                Set(sample.GetComponent<InventoryElement>(), field, value);
            }
            var locked = Asset("Locked");
            var doll = Ui("PlayerDoll", view.transform);
            var other = Ui("OtherStorage", view.transform);
            // The other storage panel sits 400 units to the right of the view.
            other.transform.localPosition = new Vector3(400, 0, 0);
            var slots = Enum.GetValues(typeof(EquipType)).Cast<EquipType>().Select(type =>
            {
                var slot = Rect("Equip_" + type, doll.transform).gameObject;
                return Add<EquipmentSlot>(slot, ("_equipType", type), ("_icon", Img("Icon", slot.transform)), ("_name", Txt("Name", slot.transform)), ("_highlight", Img("Highlight", slot.transform)),
                    ("_touchHandler", Add<UIGameItemTouchHandler>(slot)));
            }).ToArray();
            Add<InventoryView>(view, ("_playerElements", Elements("PlayerItems", view.transform, sample, locked)), ("_otherElements", Elements("OtherItems", other.transform, sample, locked)),
                ("_playerDoll", doll), ("_otherStorage", other), ("_equipmentSlots", slots), ("_takeAllButton", Btn("TakeAll", other.transform)), ("_closeButton", Btn("InventoryClose", view.transform)),
                ("_equipAnim", Ui("EquipAnim", doll.transform, false)), ("_proxyTransform", Rect("Proxy", view.transform)));
        }

        private static InventoryElementsController Elements(string name, Transform parent, GameObject sample, GameObject locked)
        {
            var go = Rect(name, parent).gameObject;
            // The ScrollRect is added to the controller's own object, and Content is a child rect.
            return Add<InventoryElementsController>(go, ("_content", Rect("Content", go.transform)), ("_sampleElement", sample), ("_lockedObj", locked), ("_scrollRect", go.AddComponent<ScrollRect>()));
        }

        /// <summary>
        /// This builds a list → Viewport → Content chain, adds a ScrollRect to the list and returns
        /// Content for the view to fill.
        /// </summary>
        private static Transform Scroll(RectTransform list, string prefix)
        {
            var content = Rect(prefix + "Content", Rect(prefix + "Viewport", list));
            list.gameObject.AddComponent<ScrollRect>();
            return content;
        }

        private static GameObject Ui(string name, Transform parent, bool active = true)
        {
            var go = Rect(name, parent).gameObject;
            go.SetActive(active);
            return go;
        }

        private static GameObject Asset(string name, params Type[] types)
        {
            var go = PlayerLoop.CreatePrefab(name);
            // Adding RectTransform replaces the plain Transform, so the asset can take UI
            // children.
            go.AddComponent<RectTransform>();
            foreach (var type in types)
            {
                go.AddComponent(type);
            }
            return go;
        }
    }
}
