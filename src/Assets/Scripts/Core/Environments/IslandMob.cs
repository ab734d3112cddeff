/*
 * Runs one island mob as a Unity component, from spawn state through combat to death and its loot
 * box. SetState rebuilds the mob from saved island data: it revives renewable mobs whose timer has
 * passed, shows dead mobs that still hold loot as lootable corpses, and destroys the rest. Damage
 * lowers health, makes the matching AI input react, and on death registers a loot storage, saves
 * the death position and adds a BoxInteraction. Update keeps the AI speeds and animator attack
 * speed in line with the mob definition. Once the loot storage is empty and the inventory view is
 * closed, Update releases the storage and removes the corpse.
 */
using System.Collections;
using System.Linq;
using Core.Interactions.Concrete;
using ConcreteSharedLogic.Modules;
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Items;
using Core.Audio;
using Core.Character;
using Core.Character.AI;
using SharedLogic.ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SharedLogic.SharedLogic.src.Core;
using UnityEngine;
using Anal;

namespace Core.Environments
{
    public class IslandMob : AbstractMob, IslandGeneration.IIslandObject, IDamageable
    {
        /// <summary>
        /// Object id from the island config; used as the key for renew timestamps and saved object
        /// info.
        /// </summary>
        private int _index;

        private string _dropId;

        public float DamageOfMob;

        #region Mobs Props

        /// <summary>
        /// Hash of the spawning config, written into every saved IslandObject for this mob.
        /// </summary>
        private int _objectHash;
        private bool _isRenewable;
        private MobsDef _def;
        /// <summary>
        /// Local alive flag. It differs from IsDead: it is cleared only when a loot storage is
        /// created, and Update reads it to watch that storage.
        /// </summary>
        private bool _isAlive;
        private Animator _animator;
        private bool _containsSpeedParam;
        private bool _containsAttackSpeedParam;
        private HumanoidInput _humInput;
        private SafetyInput _safeInput;
        private UnSafetyInput _unSafeInput;
        [SerializeField] private GameObject[] _simpleMeshes;
        [SerializeField] private GameObject[] _outlineMeshes;
        [SerializeField] private GameObject _rangedAimPoint;
        /// <summary>
        /// Animator attack speed read at start for UnSafetyInput mobs; later divided by the
        /// definition's AttackSpd.
        /// </summary>
        private float _baseAttackSpeed;
        public float Armor;
        public float Health;
        public bool IsDead;

        /// <summary>
        /// Loot storage id; -1 means no storage is held, and Update then skips its storage checks.
        /// </summary>
        private int _inventoryId = -1;

        #endregion

        public const string IgnoredTag = "Enemy";

        /// <summary>
        /// Not read anywhere in the shown code.
        /// </summary>
        private float MagicKoeffForSpeed = 20;
        
        public override string GetMobID()
        {
            return _def == null ? "Undefined" : _def.Id;
        }

        public override float GetHealth()
        {
            return Health;
        }

        public bool GetIsAlive()
        {
            return _isAlive;
        }

        public override bool IsHuman()
        {
            return _humInput != null;
        }

        #region Unity
        /// <summary>
        /// Caches the sibling components and checks which animator float parameters exist, so
        /// Update only sets parameters the controller has. All child colliders stay disabled until
        /// the yield, then are re-enabled one frame later.
        /// </summary>
        private IEnumerator Start()
        {
            _animator = GetComponent<Animator>();
            _humInput = GetComponent<HumanoidInput>();
            _safeInput = GetComponent<SafetyInput>();
            _unSafeInput = GetComponent<UnSafetyInput>();
            if (_unSafeInput)
            {
                // Only mobs driven by UnSafetyInput capture a base attack speed; for other mobs it
                // stays 0.
                _baseAttackSpeed = _animator.GetFloat(AnimatorHashes.AttackSpeed);
            }
            _containsSpeedParam =
                _animator.parameters.Count(c => c.nameHash == AnimatorHashes.MoveSpeed) > 0;
            _containsAttackSpeedParam =
                _animator.parameters.Count(c => c.nameHash == AnimatorHashes.AttackSpeed) > 0;
            var colls = GetComponentsInChildren<Collider>();
            foreach (var collider in colls)
                collider.enabled = false;
            yield return null;
            foreach (var collider in colls)
                collider.enabled = true;
        }
        /// <summary>
        /// Shows the outline meshes and hides the plain ones when true, and the reverse when false;
        /// corpses that can be looted are outlined.
        /// </summary>
        private void SetOutline(bool state)
        {
            for (var i = 0; i < _simpleMeshes.Length; i++)
                _simpleMeshes[i].SetActive(!state);
            for (var i = 0; i < _outlineMeshes.Length; i++)
                _outlineMeshes[i].SetActive(state);
            
        }
        /// <summary>
        /// Must run before the mob takes damage, because it loads _def, health and damage. A null
        /// islandObject means there is no saved state, so the spawned object is removed at once.
        /// </summary>
        public void SetState(IslandObjectConfig config, IslandObject islandObject)
        {
            if (islandObject == null)
            {
                Destroy(gameObject);
                return;
            }
            _def = Definitions.GetIIslandSpawnable(config.ConfigID) as MobsDef;
            _index = config.ObjectID;
            _objectHash = config.ComputeHash();
            _isAlive = islandObject.IsAlive;
            _dropId = config.DropID;
            _isRenewable = config.IsRenewable;
            // Revival needs three things: the mob is renewable, it is saved as dead, and its
            // storage is empty. Example: a death timestamp of 1000 with TimeToRenew 600 revives
            // the mob once the shared time reaches 1600.
            if (_isRenewable && !islandObject.IsAlive &&
                UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>().IsEmpty(islandObject.InventoryId))
            {
                var state = UnitySharedLogic.Instance.SharedLogic.Get<IslandObjectsModule>()
                    .GetIslandInfo(SceneNames.CurrentScene);
                if (state.RenewableObjectsTimestamps.ContainsKey(_index))
                {
                    var timestamp = state.RenewableObjectsTimestamps[_index];
                    if (timestamp + config.TimeToRenew <= SharedTime.GetTimestamp(true))
                    {
                        DamageOfMob = _def.DMG;
                        Health = _def.HP;
                        Armor = 0;
                        // The revived state is written back with the renew flag false, so the
                        // island module stores the mob as alive again.
                        islandObject.IsAlive = true;
                        _isAlive = true;
                        UnitySharedLogic.Instance.SharedLogic.Get<IslandObjectsModule>()
                            .UpdateObjectInfo(SceneNames.CurrentScene, _index, islandObject, false);
                    }
                }
            }

            // Still dead after the renew check. A corpse is kept only when its inventory id is at
            // least 2 and the storage module still holds it; otherwise the object is destroyed.
            if (!islandObject.IsAlive)
            {
                IsDead = true;
                if (islandObject.InventoryId < 2 ||
                    !UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>().Contains(islandObject.InventoryId))
                {
                    Destroy(gameObject);
                }
                else
                {
                    // Restores the corpse to its saved death position and reopens its loot box,
                    // then plays the die controller's death and turns on the outline.
                    transform.position = islandObject.DieCoords.ToVector3();
                    _inventoryId = islandObject.InventoryId;
                    CreateBoxContainer();
                    GetComponent<IDieController>().Die();
                    SetOutline(true);
                }


                // Dead mobs on load get their sound controller disabled.
                UpdateSoundControllerStartState();
            }
            else
            {
                DamageOfMob = _def.DMG;
                Health = _def.HP;
                Armor = 0;
            }
        }

        private void UpdateSoundControllerStartState()
        {
            if (IsDead)
            {
                var controller = GetComponent<IslandObjectSoundController>();
                if (controller != null)
                {
                    controller.enabled = false;
                }
            }
        }

        /// <summary>
        /// Hits from objects tagged "Enemy" are ignored. Armor is a fraction of the hit taken off:
        /// with Armor 0.25, a hit of 40 becomes 30. Health is clamped at 0.
        /// </summary>
        public void Damage(float value, GameObject sender)
        {
            if (sender.CompareTag(IgnoredTag))
                return;
            value = value - Armor * value;
            var originalValue = value;
            Health = Mathf.Clamp(Health - value, 0, float.MaxValue);
            // A living mob reacts by its input type, checked in this order: humanoid turns
            // aggressive, else UnSafetyInput turns aggressive, else SafetyInput starts fleeing.
            if (!IsDead)
            {
                if (_humInput)
                {
                    _humInput.SetAgression(true);
                }
                else
                {
                    if (_unSafeInput)
                    {
                        _unSafeInput.SetAgressive(true);
                    }
                    else
                    {
                        if (_safeInput)
                        {
                            _safeInput.SetFleed(true);
                        }
                    }
                }
            }
            // The damage popup shows the health left against the definition's max HP. A definition
            // with DMG above 0 is labelled aggressive, otherwise defensive.
            if (_def != null)
                SimpleUI.DamageShower.Notify(GameLocalization.Localize(_def.GetNameKey()), Health, _def.HP, originalValue,
                    _def.DMG > 0 ? SimpleUI.EnemyType.Aggressive : SimpleUI.EnemyType.Defensive);
            // The death branch runs once, because IsDead is set here and checked on entry.
            if (Health <= 0 && !IsDead)
            {
                var controller = GetComponent<HumanoidInput>();
                if (controller != null) controller.SetDeadState();
                IsDead = true;
                UnitySharedLogic.Instance.SharedLogic.Get<StatisticModule>()
                    .StoreStatitic(ActionType.Kill, GetMobID(), 1);
                var dieController = GetComponent<IDieController>();
                // With no definition there is no XP or loot; the body is simply removed after 3
                // seconds.
                if (_def == null)
                {
                    dieController.DieWithDestroy(3f);
                    return;
                }

                UnitySharedLogic.Instance.SharedLogic.Get<ExperienceModule>().AddXPByReason(_def.exp);
                var drop = UnitySharedLogic.Instance.SharedLogic.Get<DropModule>().GetDrop(_dropId);
                // With an empty drop there is no box. The mob is saved dead with inventory id -1
                // and the body is removed after 30 seconds.
                if (drop.Items.Count <= 0)
                {
                    SetOutline(false);
                    dieController.DieWithDestroy(30f);
                    UnitySharedLogic.Instance.SharedLogic.Get<IslandObjectsModule>().UpdateObjectInfo(
                        SceneNames.CurrentScene, _index,
                        new IslandObject
                        {
                            Id = _index, InventoryId = -1, IsAlive = false,
                            Hash = _objectHash
                        }, _isRenewable);
                    return;
                }


                var storageModule = UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>();
                // The loot storage size comes from the definition's Slots. The new id is saved
                // with the death position so SetState can restore the corpse later.
                _inventoryId = storageModule.RegisterStorage(_def.Slots);
                foreach (var itm in drop.Items)
                {
                    storageModule.Add(_inventoryId, itm.ID, (int) itm.Count, 0, itm.DurabilityMult);
                }

                _isAlive = false;
                UnitySharedLogic.Instance.SharedLogic.Get<IslandObjectsModule>().UpdateObjectInfo(
                    SceneNames.CurrentScene, _index,
                    new IslandObject
                    {
                        DieCoords = SharedVector3.FromVector(transform.position), Id = _index,
                        InventoryId = _inventoryId, IsAlive = _isAlive,
                        Hash = _objectHash
                    }, _isRenewable);
                // CreateBoxContainer reads _inventoryId, so it must run after the storage is
                // registered.
                CreateBoxContainer();

                dieController.Die();
                
                AnalManager.MobDie(UnitySharedLogic.Instance.SharedLogic.Get<ExperienceModule>().GetLvl(), SceneNames.CurrentScene, _def == null ? null : _def.Id);

                SetOutline(true);
            }
        }
        #endregion

        public override bool CanBeDamaged()
        {
            return IsDead == false;
        }
        public override Transform GetRangedAimPoint()
        {
            return _rangedAimPoint.transform;
        }

        /// <summary>
        /// A dead mob holding loot is polled each frame. When the storage is empty and no inventory
        /// view is open, the storage is released, the mob is saved with id -1, the box is disabled,
        /// and the component turns itself off.
        /// </summary>
        private void Update()
        {
            if (!_isAlive)
            {
                if (_inventoryId == -1) return;
                if (UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>().IsEmpty(_inventoryId))
                {
                    if ((SimpleUI.SimpleUI.Instance.Get<SimpleUI.Inventory.InventoryView>() == null) ||
                        (SimpleUI.SimpleUI.Instance.Get<SimpleUI.Inventory.InventoryView>().gameObject.activeInHierarchy == false))
                    {
                        UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>().UnRegisterStorage(_inventoryId);
                        Debug.Log(UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>().Contains(_inventoryId));
                        Debug.Log("set storage to -1 for " + _index);
                        _inventoryId = -1;
                        UnitySharedLogic.Instance.SharedLogic.Get<IslandObjectsModule>().UpdateObjectInfo(
                            SceneNames.CurrentScene, _index,
                            new IslandObject
                            {
                                Id = _index, InventoryId = _inventoryId, IsAlive = false,
                                Hash = _objectHash
                            }, false);
                        GetComponent<BoxInteraction>().enabled = false;


                        var dieController = GetComponent<IDieController>();
                        if (dieController != null)
                        {
                            SetOutline(false);
                            // Removes the body after 30 seconds through the die controller, or
                            // destroys it at once if there is no die controller.
                            dieController.DieWithDestroy(30f);
                        }
                        else
                        {
                            Destroy(gameObject);
                        }

                        enabled = false;
                    }
                }
            }

            // From here on, each frame pushes the definition's walk and move coefficients to
            // whichever inputs exist, when the animator has a move speed parameter.
            if (_def == null)
                return;
            if (_containsSpeedParam)
            {
                if (_humInput != null)
                {
                    _humInput.SetSpeeds(_def.WalkSpeedKoeff, _def.MoveSpeedKoeff);
                }

                if (_safeInput != null)
                {
                    _safeInput.SetSpeeds(_def.WalkSpeedKoeff, _def.MoveSpeedKoeff);
                }

                if (_unSafeInput != null)
                {
                    _animator.SetFloat(AnimatorHashes.AttackSpeed, _baseAttackSpeed / _def.AttackSpd);
                    _unSafeInput.SetSpeeds(_def.WalkSpeedKoeff, _def.MoveSpeedKoeff);
                    _unSafeInput.SetDamage(_def.DMG);
                }
            }
            if (_containsAttackSpeedParam)
            {
                // Mobs without UnSafetyInput use 1 as the base, so AttackSpd 2 gives an animator
                // attack speed of 0.5.
                _animator.SetFloat(AnimatorHashes.AttackSpeed, (_unSafeInput != null ? _baseAttackSpeed : 1) / _def.AttackSpd);
            }
        }

        /// <summary>
        /// Humanoids decide for themselves. Passive mobs can take critical hits only while not
        /// fleeing, and hostile mobs only while not aggressive. A mob with no input never can.
        /// </summary>
        public bool CanBeCritical()
        {
            if (_humInput != null)
            {
                return _humInput.GetCanCrititcal();
            }
            if (_safeInput != null)
            {
                return !_safeInput.GetFleed();
            }
            if (_unSafeInput != null)
            {
                return !_unSafeInput.GetIsAgressive();
            }
            return false;
        }

        public override bool IsAgressive()
        {
            if (_humInput != null)
            {
                return _humInput.GetIsAgressive();
            }
            if (_unSafeInput != null)
            {
                return _unSafeInput.GetIsAgressive();
            }
            return false;
        }

        /// <summary>
        /// Adds a box interaction whose id is the loot storage, so the corpse opens as a container
        /// named after the mob.
        /// </summary>
        private void CreateBoxContainer()
        {
            var box = gameObject.AddComponent<BoxInteraction>();
            box.FurnitureType = FurnitureType.box;
            box.Id = _inventoryId;
            box._boxNameKey = _def.GetNameKey();
        }

        /// <summary>
        /// Keeps the mob in the AbstractMobs collection only while the component is enabled.
        /// </summary>
        private void OnEnable()
        {
            AbstractMobs.Add(this);
        }

        private void OnDisable()
        {
            AbstractMobs.Remove(this);
        }
    }
}
