/*
 * Runs the tutorial as a finite state machine over TutorialStep values, with this manager as the
 * machine's owner. On Start it either removes itself when TutorialModule reports the tutorial as
 * completed, or it registers the step states, places the player at the saved step's spawn point
 * and resumes that step. ChangeStep is the single switch point: it saves the step to
 * TutorialModule, sets up the step's borders and changes the FSM state. The getters and public
 * rect fields expose the helper managers and UI targets to any code that holds this manager.
 */
using ConcreteSharedLogic.src;
using FSM;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;

namespace Tutorial
{
    public class TutorialManager : MonoBehaviour
    {
        [SerializeField] private ButtonsManager _buttonsManager;
        [SerializeField] private GestureManager _gestureManager;
        [SerializeField] private TargetManager _targetManager;
        [SerializeField] private TutMessageManager _tutMessageManager;
        [SerializeField] private BorderManager _borderManager;
        [SerializeField] private BuildingShower _buildingShower;

        public Transform BuildingScrollViewRect;
        public Transform FurnScrollViewRect;
        public RectTransform AccessBuildButtonRect;
        public RectTransform CloseBuildButtonRect;
        public RectTransform BuildButtonRect;
        public RectTransform FurnRect;
        public RectTransform AttackButtonRect;

        private FiniteStateMachine<TutorialManager, TutorialStep> _fsm;

        private void Start()
        {
            var tutorialModule = UnitySharedLogic.Instance.SharedLogic.Get<TutorialModule>();
            if (tutorialModule.IsTutorialCompleted())
            {
                // Destroy takes effect only at the end of the frame, so returning here leaves the
                // FSM unbuilt and Update then finds _fsm null.
                DestroyThis();
                return;
            }
            // The states are registered before ChangeStep below, which switches the machine to the
            // saved step.
            _fsm = new FiniteStateMachine<TutorialManager, TutorialStep>(this);
            _fsm.RegisterState(new EyeControl());
            _fsm.RegisterState(new MoveControl());
            _fsm.RegisterState(new MoveControlToChest());
            _fsm.RegisterState(new OpenContainer());
            _fsm.RegisterState(new GetItemsFromContainerStep());
            _fsm.RegisterState(new OpenInventoryStep());
            _fsm.RegisterState(new ItemsEquipingStep());
            _fsm.RegisterState(new CloseInventoryStep());
            _fsm.RegisterState(new ResourceCollection());
            _fsm.RegisterState(new OpenCraftForAxe());
            _fsm.RegisterState(new CraftAxeStep());
            _fsm.RegisterState(new CloseCraftAfterAxe());
            _fsm.RegisterState(new ChopStep());
            _fsm.RegisterState(new WarStep());
            _fsm.RegisterState(new OpenPirateContainer());
            _fsm.RegisterState(new GetItemsFromPirateStep());
            _fsm.RegisterState(new BuildStep());
            _fsm.RegisterState(new OpenCraftForBox());
            _fsm.RegisterState(new CraftBox());
            _fsm.RegisterState(new CloseCraftAfterBox());
            _fsm.RegisterState(new BuildChestStep());
            _fsm.RegisterState(new AutoHarvStep());
            _fsm.RegisterState(new CompletedStep());
            // Resumes from the step stored in TutorialModule.
            var step = tutorialModule.GetStep();
            var spawnPoint = _borderManager.GetSpawnPoint(step);
            // A step without a spawn point leaves the player where it is; otherwise an object
            // tagged Player must exist, because the result is used without a check.
            if (spawnPoint != null)
            {
                var player = GameObject.FindGameObjectWithTag("Player");
                player.transform.position = spawnPoint.position;
                player.transform.rotation = spawnPoint.rotation;
            }
            ChangeStep(step);
        }

        private void Update()
        {
            // _fsm stays null when the tutorial was already completed.
            if (_fsm != null)
            {
                _fsm.Update();
            }
        }

        public ButtonsManager GetButtonsManager()
        {
            return _buttonsManager;
        }

        public GestureManager GetGestureManager()
        {
            return _gestureManager;
        }

        public TargetManager GetTargetManager()
        {
            return _targetManager;
        }

        public TutMessageManager GetTutMessageManager()
        {
            return _tutMessageManager;
        }

        public BorderManager GetBorderManager()
        {
            return _borderManager;
        }

        public BuildingShower GetBuildingShower()
        {
            return _buildingShower;
        }

        public void ChangeStep(TutorialStep step)
        {
            // The step is saved before the state changes, so the stored step is already the new
            // one while that state starts. ChangeStep must not run before Start has created _fsm.
            UnitySharedLogic.Instance.SharedLogic.Get<TutorialModule>().SetStep(step);
            _borderManager.SetupBorders(step);
            _fsm.ChangeState(step);
        }

        public void DestroyThis()
        {
            Destroy(gameObject);
        }
    }
}
