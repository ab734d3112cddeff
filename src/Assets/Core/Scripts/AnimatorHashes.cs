/*
 * Animator parameter name hashes, computed once with Animator.StringToHash so callers can set
 * parameters by int rather than by string. Each field has to match a parameter name in the
 * controller being driven; CharacterAttack checks several of them with AnimContainParam before
 * use.
 */
using UnityEngine;

public class AnimatorHashes
{
    /// <summary>
    /// UnSafetyInput sets this every frame to the path speed times its walk or run multiplier.
    /// </summary>
    public static int MoveSpeed = Animator.StringToHash("MoveSpeed");
    /// <summary>
    /// The animal states write the forward component of the desired velocity here, clamped per
    /// state.
    /// </summary>
    public static int Vert = Animator.StringToHash("Vert");
    public static int Hor = Animator.StringToHash("Hor");
    public static int State = Animator.StringToHash("State");
    public static int Rot = Animator.StringToHash("Rot");
    public static int isRot = Animator.StringToHash("isRot");
    public static int isAttack = Animator.StringToHash("isAttack");
    public static int AttackID = Animator.StringToHash("AttackID");
    public static int RHWeight = Animator.StringToHash("RHWeight");
    public static int LHWeight = Animator.StringToHash("LHWeight");
    public static int IsRightChange = Animator.StringToHash("IsRightChange");
    public static int IsLeftChange = Animator.StringToHash("IsLeftChange");
    public static int Impact = Animator.StringToHash("Impact");
    public static int Sneak = Animator.StringToHash("Sneak");
    public static int IsUse = Animator.StringToHash("IsUse");
    public static int UseID = Animator.StringToHash("UseID");
    public static int AttackSpeed = Animator.StringToHash("AttackSpeed");
    public static int Death = Animator.StringToHash("Death");
    public static int DeathType = Animator.StringToHash("DeathType");
    public static int PickUp = Animator.StringToHash("PickUp");
    public static int WeaponChange = Animator.StringToHash("WeaponChange");
    public static int MoveDelta = Animator.StringToHash("MoveDelta");
}
