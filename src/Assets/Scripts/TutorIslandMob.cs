/*
 * A tutorial enemy with 100 health. Damage is subtracted directly, with no armor or tag filter.
 * When health reaches zero it grants 50 XP, fills a 10-slot loot storage from its drop id, plays
 * its death, and becomes a lootable outlined box.
 */
using ConcreteSharedLogic.Modules;
using ConcreteSharedLogic.src;
using Core;
using Core.Character;
using Core.Interactions.Concrete;
using SharedLogic.ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI;
using UnityEngine;

public class TutorIslandMob : MonoBehaviour, IDamageable
{
    public float Health = 100;
    [SerializeField] private string _dropId;
    private int _inventoryId = -1;

    [SerializeField] private GameObject[] _simpleMeshes;
    [SerializeField] private GameObject[] _outlineMeshes;

    void Start()
    {
        // Sets the animator attack speed to 100/185, about 0.54.
        GetComponent<Animator>().SetFloat(AnimatorHashes.AttackSpeed, 100f / 185f);
    }

    public bool CanBeCritical()
    {
        return false;
    }

    public bool CanBeDamaged()
    {
        return true;
    }

    public void Damage(float value, GameObject sender)
    {
        // Hits after death are ignored. Health is not clamped, so a 30 hit at 20 health leaves
        // -10, which the popup shows as is.
        if (Health <= 0)
            return;
        Health -= value;
        DamageShower.Notify(GameLocalization.Localize("tutorial_mob_name"), Health, 100, value,
            EnemyType.Aggressive);
        if (Health <= 0)
        {
            SetDeadState();
            // The XP is granted only on death through Damage; ForceSetDeadWithoutXP reuses the
            // death step without it.
            UnitySharedLogic.Instance.SharedLogic.Get<ExperienceModule>().AddXPByReason(50);
        }
    }

    #region Ondestroy

    /// <summary>
    /// Releases the loot storage that the death step registered.
    /// </summary>
    private void OnDestroy()
    {
        var storageModule = UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>();
        storageModule.UnRegisterStorage(_inventoryId);
    }

    #endregion

    public void ForceSetDeadWithoutXP()
    {
        Health = 0;
        SetDeadState();
    }

    /// <summary>
    /// Builds the loot storage before CreateBoxContainer, because the box uses _inventoryId.
    /// </summary>
    private void SetDeadState()
    {
        var drop = UnitySharedLogic.Instance.SharedLogic.Get<DropModule>().GetDrop(_dropId);
        var storageModule = UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>();
        _inventoryId = storageModule.RegisterStorage(10);
        foreach (var itm in drop.Items)
        {
            storageModule.Add(_inventoryId, itm.ID, (int) itm.Count, 0, itm.DurabilityMult);
        }

        CreateBoxContainer();

        GetComponent<IDieController>().Die();

        SetOutline(true);
    }

    private void CreateBoxContainer()
    {
        var box = gameObject.AddComponent<BoxInteraction>();
        box.FurnitureType = FurnitureType.box;
        box.Id = _inventoryId;
        box._boxNameKey = "Pirate_key";
    }

    /// <summary>
    /// Shows the outline meshes and hides the plain ones when true, and the reverse when false.
    /// </summary>
    private void SetOutline(bool state)
    {
        for (var i = 0; i < _simpleMeshes.Length; i++)
            _simpleMeshes[i].SetActive(!state);
        for (var i = 0; i < _outlineMeshes.Length; i++)
            _outlineMeshes[i].SetActive(state);
    }
}
