/*
 * BuildExtras runs last in IslandScene.Build and looks up objects built there by name, such as
 * SimpleUI, HUD, InventoryView, Player and MainCamera. It adds a furnace, a fabrique slot, a
 * settings panel, a crosshair, a sit/stand button, a boat with two sailors, the first-person hands
 * animator and a pirate model. Fields are filled through Build.Set, so values such as object[]
 * parts are converted to each field's type.
 */
using System.Collections;
using System.Linq;
using Core.Character;
using Core.Character.FirstPersonHands;
using Core.Interactions.Concrete;
using IslandGeneration;
using Pathfinding;
using SimpleUI.Inventory;
using SimpleUI.Inventory.Fabriques;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class IslandScene
    {
        static partial void BuildExtras()
        {
            var ui = PlayerLoop.Find("SimpleUI").transform;
            var hud = PlayerLoop.Find("HUD").transform;
            var view = PlayerLoop.Find("InventoryView");
            // This overrides one field of the InventoryView that BuildInventory already populated.
            Set(view.GetComponent<InventoryView>(), "_playerLockedSize", 40);
            Add<BoxInteraction>(Obj("Furnace", null, new Vector3(40, 0, -40)), ("_dropId", "drop_empty"));
            var fab = Rect("FabriqueSlot", view.transform).gameObject;
            // The touch handler sits on the slot object itself, and the icon is a child Image.
            Add<FabriqueSlot>(fab, ("_storageIndex", 3), ("_icon", Img("Icon", fab.transform)), ("_touchHandler", Add<UIGameItemTouchHandler>(fab)));

            // The panel starts inactive. The lambdas capture it, so the HUD button shows it and
            // the close button hides it.
            var settings = Ui("SettingsView", ui, false);
            Btn("Settings", hud).onClick.AddListener(() => settings.SetActive(true));
            Btn("SettingsClose", settings.transform).onClick.AddListener(() => settings.SetActive(false));
            var field = Rect("NameField", settings.transform).gameObject;
            // The input field's text component is a TextMeshProUGUI on a child rect.
            Add<TMP_InputField>(field, ("_textComponent", Add<TextMeshProUGUI>(Rect("NameText", field.transform).gameObject)));
            field.AddComponent<ChangeName>();
            foreach (var label in new[] { Rect("NameLabel", settings.transform), Rect("PlayerName", Rect("Profile", hud)) })
            {
                label.gameObject.AddComponent<TextMeshProUGUI>();
                label.gameObject.AddComponent<ChangeName>();
            }
            var quality = Rect("Quality", settings.transform).gameObject;
            var template = Ui("Template", quality.transform, false);
            template.AddComponent<ScrollRect>();
            template.AddComponent<ScrollRectMover>();
            // The template starts inactive. _value 2 selects "High", index 2 of the four options.
            Add<Dropdown>(quality, ("_template", template), ("_captionText", Txt("Caption", quality.transform)),
                ("_options", new[] { "Low", "Medium", "High", "Ultra" }.Select(o => new Dropdown.OptionData(o)).ToList()), ("_value", 2));
            // The listener is RestartScene on a Restarter added to the settings panel.
            Btn("Restart", settings.transform).onClick.AddListener(Add<Restarter>(settings).RestartScene);

            var cross = Rect("Crosshair", hud).gameObject;
            // CrosshairPart is resolved by name at run time from the assembly that holds
            // RangeCrosshairUI, and its instances are made with New.
            var part = typeof(RangeCrosshairUI).Assembly.GetType("CrosshairPart");
            var parts = new[] { ("Top", 0, 1), ("Bottom", 0, -1), ("Left", -1, 0), ("Right", 1, 0) }.Select(p =>
            {
                var img = Img("Cross" + p.Item1, cross.transform);
                var rect = img.GetComponent<RectTransform>();
                // Offsets are 40 units in each direction. For example, Top has StartPos (0,40) and
                // FinalPos start/4 = (0,10).
                var start = new Vector2(p.Item2 * 40, p.Item3 * 40);
                rect.anchoredPosition = start;
                return New(part, ("Name", p.Item1), ("CrosshairPartTransform", rect), ("CrosshairImage", img), ("StartPos", start), ("FinalPos", start / 4));
            }).ToArray();
            // parts is an object[], which To rebuilds into the field's array or list type.
            Add<RangeCrosshairUI>(cross, ("_normalColor", Color.white), ("_lockedColor", new Color(1, 0, 0)), ("_crossHairParts", parts));
            Add<PlayerAiming>(PlayerLoop.Find("Player"), ("_crosshair", cross));

            var sit = PlayerLoop.Find("Sit").transform;
            Add<SitStandButton>(sit.gameObject, ("_sit", Img("SitImage", sit).gameObject), ("_stand", Img("StandImage", sit).gameObject));

            var raft = Obj("Boat", null, new Vector3(30, 0, -30));
            raft.AddComponent<SimpleMoving>();
            // Two sailors sit at local x = -1 and x = 1, half a unit above the boat.
            for (var i = 0; i < 2; i++)
            {
                var sailor = Obj("Sailor_" + i, raft.transform, new Vector3(i * 2 - 1, 0.5f, 0));
                sailor.AddComponent<CharacterMover>();
                MobAnimator(sailor, "Vert Hor MoveSpeed", "", "");
            }

            var hands = Obj("Hands", PlayerLoop.Find("MainCamera").transform);
            var animator = MobAnimator(hands, "IdleID", "isAttack IsUse", "");
            // The hands animator gets a FloatRandomizer for IdleID between 0 and 3, and a
            // TurnOffParameters for isAttack and IsUse.
            animator.AddBehaviour((StateMachineBehaviour)New(typeof(FloatRandomizer), ("_floatName", "IdleID"), ("_minValue", 0f), ("_maxValue", 3f)));
            animator.AddBehaviour((StateMachineBehaviour)New(typeof(TurnOffParameters), ("_parameters", new[] { "isAttack", "IsUse" })));

            var model = Obj("PirateModel", null, new Vector3(-30, 0, 40));
            MobAnimator(model, "MoveSpeed Vert Hor AttackID AttackSpeed", "isAttack", "Death");
            model.AddComponent<AIPath>();
            model.AddComponent<AIDestinationSetter>();
            // The generator's _objects field is read by reflection and appended to through IList,
            // so the field must hold an IList.
            Add<PirateGenerator>(model);
            ((IList)Get(PlayerLoop.Find("IslandGenerator").GetComponent<IslandGenerator>(), "_objects")).Add(Entry(model, "pirate", 104, "drop_pirate"));
        }
    }
}
