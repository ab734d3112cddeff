/*
 * Tutorial step that teaches equipping a weapon from the inventory. Enter opens the inventory with
 * the player doll, starts a hint animation and freezes movement. Execute moves on to
 * CloseInventory once the weapon slot is filled and sends the player back to OpenInvetory if the
 * view is closed. It also replays the animation after five seconds without input.
 */
using ConcreteSharedLogic.src;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using SimpleUI.Inventory;
using UnityEngine;

namespace Tutorial
{
    public class ItemsEquipingStep : FSMState<TutorialManager, TutorialStep>
    {
        public override TutorialStep StateID => TutorialStep.ItemsEquiping;

        /// <summary>
        /// Seconds since the last touch or key press; it is reset on any input and again each time
        /// the animation replays.
        /// </summary>
        private float _idleTime = 0;
        
        public override void Enter()
        {
            SimpleUI.SimpleUI.Instance.GetOrCreate<InventoryView>().ShowWtihPlayerDoll();

            SimpleUI.SimpleUI.Instance.GetOrCreate<InventoryView>().PlayEquipingAnim();

            _entity.GetTutMessageManager().Show(GameLocalization.Localize("tutorial_inventory_equip"), new Vector3(Screen.width * 0.5f, Screen.height * 0.3f, 0f));
            Core.Character.FirstPersonHands.FirstPersonControl.IsLockMove = true;
        }

        public override void Execute()
        {
            var inventory = SimpleUI.SimpleUI.Instance.GetOrCreate<InventoryView>();
            if (!inventory.gameObject.activeInHierarchy)
            {
                _entity.ChangeStep(TutorialStep.OpenInvetory);
                return;
            }
            
            var equipModule = UnitySharedLogic.Instance.SharedLogic.Get<EquipmentModule>();

            var equipInfo = equipModule.GetInfo();
            
            // No return follows, so the idle logic below still runs in the frame in which the step
            // changes.
            if (!equipInfo.GetEquip(EquipType.weapon).IsEmpty())
            {
                _entity.ChangeStep(TutorialStep.CloseInventory);
            }
            
            // Any touch or held key stops the hint animation and restarts the idle count.
            if (Input.touchCount == 0 && !Input.anyKey)
            {
                _idleTime += Time.deltaTime;
            }
            else
            {
                SimpleUI.SimpleUI.Instance.GetOrCreate<InventoryView>().StopPlayingEquipingAnim();
                _idleTime = 0f;
            }

            // Example: at 60 frames per second, 300 frames without input reach 5 s, so the
            // animation replays and the count starts again from 0.
            if (_idleTime >= 5f)
            {
                SimpleUI.SimpleUI.Instance.GetOrCreate<InventoryView>().PlayEquipingAnim();
                _idleTime = 0;
            }
        }

        public override void Exit()
        {
            _idleTime = 0f;
            _entity.GetTutMessageManager().Hide();
            
            Core.Character.FirstPersonHands.FirstPersonControl.IsLockMove = false;
        }
    }
}
