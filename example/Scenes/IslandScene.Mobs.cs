/*
 * Builds the island scene's mobs, a trader, a choppable palm and the player's body from code using
 * Build helpers. Add attaches components and sets the named fields, and New creates plain objects
 * with field values. MobBody gives each of the three mobs an animator, pathfinding, death, sound
 * and IslandMob components, and appends an IslandObjectEntry to the shared entries list. That list
 * is filled before it is handed to the IslandGenerator as its _objects. The player body reuses the
 * existing Player object found by name.
 */
using System;
using System.Collections.Generic;
using Core.Audio;
using Core.Character;
using Core.Character.AI;
using Core.Character.FirstPersonHands;
using Core.Environments;
using Core.Interactions.Concrete;
using IslandGeneration;
using Pathfinding;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static partial class IslandScene
    {
        static partial void BuildMobs()
        {
            var entries = new List<object>();
            // The last three strings are space-separated animator float, bool and trigger
            // parameter names. The pirate's "Death" trigger makes its DieController use "Death".
            var pirate = MobBody("Pirate", new Vector3(60, 0, -20), "pirate", 101, "drop_pirate", entries, "MoveSpeed Vert Hor AttackID AttackSpeed", "isAttack", "Death");
            Add<CharacterMover>(pirate);
            // The attack ID is set as a float, 1f.
            Add<CharacterAttacker>(pirate, ("_attackID", 1f));
            Add<MoveStyleManager>(pirate);
            Add<HumanoidInput>(pirate);
            var boar = MobBody("Boar", new Vector3(-40, 0, -50), "boar", 102, "drop_boar", entries, "MoveSpeed Vert", "", "IsHit IsDeath");
            Add<SafetyInput>(boar);
            var wolf = MobBody("Wolf", new Vector3(40, 0, -70), "wolf", 103, "drop_wolf", entries, "MoveSpeed Vert AttackSpeed", "isAttack", "IsHit IsDeath");
            // The wolf's AttackSpeed parameter starts at 1 instead of the animator's default.
            wolf.GetComponent<Animator>().SetFloat("AttackSpeed", 1f);
            // The dead state's _collider is a new BoxCollider added to the wolf itself.
            Add<UnSafetyInput>(wolf, ("_waterHeight", -1f), ("_patrolNearSpawn", true), ("_waitState", New(typeof(AnimalUnsafetyWait))), ("_walkState", New(typeof(AnimalUnsafetyWalk))),
                ("_attackState", New(typeof(AnimalUnsafetyAttack))), ("_deadState", New(typeof(AnimalUnsafetyDead), ("_collider", wolf.AddComponent<BoxCollider>()))));
            // Receives the list with all three mob entries.
            Add<IslandGenerator>(Obj("IslandGenerator"), ("_objects", entries));

            var trader = Obj("Trader", null, new Vector3(0, 0, -25));
            // The trader has no floats, one bool "HipHop" and one trigger "Wave".
            MobAnimator(trader, "", "HipHop", "Wave");
            Add<TraderAI>(trader, ("_lookAtOffset", new Vector3(0, 0.7f, 0)));

            var tree = Obj("Palm", null, new Vector3(20, 0, -10));
            Obj("PalmMesh", tree.transform).AddComponent<MeshRenderer>();
            Add<InteractableIslandObject>(tree);
            Add<TreeBreaker>(tree);
            Add<ChopInteraction>(tree);

            // Relies on an object named Player already existing in the scene.
            var player = PlayerLoop.Find("Player");
            var body = Obj("PlayerBody", player.transform);
            var head = Obj("Head", body.transform, new Vector3(0, 1.7f, 0)).transform;
            // The body animator has no parameters. Its head bone is mapped to the Head child, 1.7
            // units above the body.
            MobAnimator(body, "", "", "").SetBone(HumanBodyBones.Head, head);
            Add<CameraMover>(body, ("_firstPersonCamera", New(typeof(FPCamera), ("_camOffset", new Vector3(0, 0.05f, 0.1f)))));
            // The player's control uses the same head transform as its camera.
            Set(player.GetComponent<FirstPersonControl>(), "_camera", head);
        }

        /// <summary>
        /// Creates a mob at pos, registers its entry, and returns the object for extra components.
        /// </summary>
        private static GameObject MobBody(string name, Vector3 pos, string id, int index, string drop, List<object> entries, string floats, string bools, string triggers)
        {
            var go = Obj(name, null, pos);
            MobAnimator(go, floats, bools, triggers);
            go.AddComponent<AIPath>();
            go.AddComponent<AIDestinationSetter>();
            // Uses "IsDeath" when that text occurs in the trigger list, otherwise "Death". Boar
            // and wolf get "IsDeath", and the pirate gets "Death".
            Add<DieController>(go, ("_deathTriggerName", triggers.Contains("IsDeath") ? "IsDeath" : "Death"));
            // The hit sound name is built from the object name, for example "Boar_Hited".
            Add<IslandObjectSoundController>(go, ("_hitedSound", name + "_Hited"));
            // Mesh arrays start empty. The ranged aim point is a child one unit above the mob.
            var mob = Add<IslandMob>(go, ("_simpleMeshes", new GameObject[0]), ("_outlineMeshes", new GameObject[0]), ("_rangedAimPoint", Obj(name + "Aim", go.transform, Vector3.up)));
            entries.Add(Entry(mob, id, index, drop));
            return go;
        }

        /// <summary>
        /// Wraps a target in an entry whose config marks it renewable after 60. That value is a
        /// long, matching the field's type.
        /// </summary>
        private static object Entry(object target, string id, int index, string drop)
        {
            var config = New(typeof(IslandObjectConfig), ("ConfigID", id), ("ObjectID", index), ("DropID", drop), ("IsRenewable", true), ("TimeToRenew", 60L));
            return New(typeof(IslandObjectEntry), ("_target", target), ("_config", config));
        }

        /// <summary>
        /// Adds an Animator and registers each space-separated name as a parameter of its group's
        /// type. Empty strings add nothing.
        /// </summary>
        private static Animator MobAnimator(GameObject go, string floats, string bools, string triggers)
        {
            var anim = go.AddComponent<Animator>();
            foreach (var (names, type) in new[] { (floats, AnimatorControllerParameterType.Float), (bools, AnimatorControllerParameterType.Bool), (triggers, AnimatorControllerParameterType.Trigger) })
            {
                foreach (var name in names.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    anim.AddParameter(name, type);
                }
            }
            return anim;
        }
    }
}
