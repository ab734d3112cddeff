/*
 * Drives the island scene with the tutorial completed by steering the player toward mobs with
 * mouse and forward axis input, one frame at a time, then checks AI state, animator parameters,
 * player health, XP, loot boxes and saved island state. Approach turns and steps until the player
 * is within a stop distance, and Fight repeats Approach to 2 units plus an Attack tap until the
 * mob is dead. Private fields are read and written through Build.Get and Build.Set, and the
 * IslandGenerator's _objects list gives each mob's entry and config. Console output captured in
 * _out is searched for sound, death and exception lines.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Core.Character.AI;
using Core.Environments;
using Core.Interactions.Concrete;
using Host;
using IslandGeneration;
using Pathfinding;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SharedLogic.SharedLogic.src.Core;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MobTests : SceneTest
    {
        public MobTests()
        {
            Start(TutorialStep.Completed);
        }

        private static Transform Player => Runner.Find("Player").transform;
        private static float Distance(string name) => Vector3.Distance(Player.position, Runner.Find(name).transform.position);
        /// <summary>
        /// Returns the generator's private _objects list itself, so removing an entry or editing a
        /// config through it changes what the generator uses.
        /// </summary>
        private static IList Entries => (IList)Build.Get(Find<IslandGenerator>("IslandGenerator"), "_objects");
        private static IslandObjectEntry Entry(string name) => Entries.Cast<IslandObjectEntry>().First(e => e.GetTarget().name == name);
        private static IslandObjectConfig Config(string name) => Entry(name).GetConfig();

        private void Approach(string name, float stop)
        {
            // Capped at 400 steps, so an unreachable target ends the loop instead of hanging, and
            // the test's later asserts then fail.
            for (var i = 0; i < 400 && Distance(name) > stop; i++)
            {
                var d = Runner.Find(name).transform.position - Player.position;
                // The bearing to the target comes from Atan2(x, z) in degrees, minus the player's
                // current heading; for a target straight right (d = (1,0,0)) and heading 350 this
                // gives 90 - 350 = -260.
                var yaw = (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg - Player.eulerAngles.y;
                // Wraps the turn into -180..180 so the player turns the short way: -260 gives
                // ((-260 % 360) + 540) % 360 - 180 = 280 - 180 = 100, which ends at heading 90.
                // Invariant formatting keeps a dot decimal separator in the script. Mouse X
                // applies for one frame and is zeroed, then the player walks forward for one
                // frame.
                Run(FormattableString.Invariant($"axis Mouse X {((yaw % 360) + 540) % 360 - 180}"), "frames 1", "axis Mouse X 0", "axis Vertical 1", "frames 1", "axis Vertical 0");
            }
        }

        private IslandMob Fight(string name)
        {
            // Capped at 100 rounds; the mob is looked up by name again on each check.
            for (var i = 0; i < 100 && !Find<IslandMob>(name).IsDead; i++)
            {
                Approach(name, 2f);
                Run("tap Attack");
            }
            return Find<IslandMob>(name);
        }

        [Fact]
        public void PirateWandersNoticesTheNoiseAttacksAndItsEventHurtsThePlayer()
        {
            Approach("Pirate", 40);
            var start = Runner.Find("Pirate").transform.position;
            // With the player 40 units away, 250 frames give the pirate time to wander from its
            // start point.
            Run("frames 250");
            Assert.NotEqual(start, Runner.Find("Pirate").transform.position);
            Approach("Pirate", 7);
            // The pirate's hit lands when MobAttackEvent is sent to it, after which player health
            // must read 90 and the hit sound must have been logged.
            Run("frames 50", "send Pirate MobAttackEvent");
            Assert.True(Find<HumanoidInput>("Pirate").IsAgressive && Find<Animator>("Pirate").GetBool("isAttack") && Health == 90);
            Assert.Contains("[sound] Pirate_Hited", _out.ToString());
        }

        [Fact]
        public void SafeAnimalFleesWhenItNoticesThePlayerAndDiesWhenHit()
        {
            Run("frames 20");
            Approach("Boar", 7);
            Run("frames 5");
            Assert.True(Find<SafetyInput>("Boar").GetFleed());
            Assert.True(Fight("Boar").IsDead && Find<Animator>("Boar").IsTriggerSet("IsDeath") && !Find<AIPath>("Boar").canMove);
        }

        [Fact]
        public void UnsafeAnimalAttacksAndItsEventHurtsThePlayer()
        {
            Approach("Wolf", 12);
            // The wolf must stay calm while the player closes from 12 to 6 units after two Sit
            // taps; a third Sit tap plus a short slow step then makes it aggressive, and its
            // SendEvent leaves health at 92.
            Run("tap Sit", "tap Sit");
            Approach("Wolf", 6);
            Assert.False(Find<UnSafetyInput>("Wolf").GetIsAgressive());
            Run("tap Sit", "axis Vertical 0.1", "frames 2", "axis Vertical 0", "frames 30", "send Wolf SendEvent");
            Assert.True(Find<UnSafetyInput>("Wolf").GetIsAgressive() && Find<Animator>("Wolf").GetBool("isAttack"));
            Assert.True(Health == 92 && Fight("Wolf").IsDead && !Find<BoxCollider>("Wolf").enabled);
        }

        [Fact]
        public void MobsFindingNoDryPointToWalkToWaitInPlace()
        {
            // Setting the private _waterHeight to 1 leaves the mob no dry point to walk to, so the
            // wolf's AIPath must stop, the pirate must not move in 250 frames, and no exception
            // may be logged.
            Build.Set(Find<UnSafetyInput>("Wolf"), "_waterHeight", 1f);
            Run("frames 3");
            Assert.False(Find<AIPath>("Wolf").canMove);
            Approach("Pirate", 40);
            Build.Set(Find<HumanoidInput>("Pirate"), "_waterHeight", 1f);
            var start = Runner.Find("Pirate").transform.position;
            Run("frames 250");
            Assert.Equal(start, Runner.Find("Pirate").transform.position);
            Assert.DoesNotContain("[exception]", _out.ToString());
        }

        [Fact]
        public void UnsafeAnimalTurnsToItsTargetTheShortWay()
        {
            Run("frames 2");
            var wolf = Runner.Find("Wolf").transform;
            // The wolf starts at yaw 350 with the player 10 degrees to the right of north, so the
            // short turn crosses 0 (20 degrees) rather than going the 340 degrees the long way.
            // The assert maps yaw into -180..180: 358 gives (538 % 360) - 180 = -2, which is
            // within 5 of 0.
            Find<AIPath>("Wolf").rotationSpeed = 5;
            wolf.eulerAngles = new Vector3(0, 350, 0);
            Player.position = wolf.position + Quaternion.Euler(0, 10, 0) * Vector3.forward * 2;
            Find<UnSafetyInput>("Wolf").SetAgressive(true);
            Run("frames 2");
            Assert.True(Math.Abs((wolf.eulerAngles.y + 180) % 360 - 180) < 5);
        }

        [Fact]
        public void MobWithoutADefinitionDiesAndGoesAwayWhenHit()
        {
            // Removing the Boar's entry from _objects before the first frames leaves the mob
            // without a definition; it must still die on damage and be gone after 31 frames.
            Entries.Remove(Entry("Boar"));
            Run("frames 2");
            Find<IslandMob>("Boar").Damage(10, Player.gameObject);
            Assert.True(Find<IslandMob>("Boar").IsDead);
            Run("frames 31");
            Assert.Null(Runner.Find("Boar"));
        }

        [Fact]
        public void DeadMobDropsLootSavesItsStateAndGoesAwayOnceLooted()
        {
            Fight("Pirate");
            // Killing the pirate grants 40 XP and records one statistic entry, and its saved state
            // under object id 101 marks it dead and points at the loot box's storage id.
            Assert.True(XP == 40 && ((IDictionary)Build.Get(Get<StatisticModule>(), "_statistics")).Count == 1);
            var state = Get<IslandObjectsModule>().GetIslandInfo("island").Objects[101];
            Assert.True(!state.IsAlive && state.InventoryId == Find<BoxInteraction>("Pirate").Id);
            Assert.Contains("MobDie lvl 1, scene island, mob pirate", _out.ToString());
            // Taking all the loot empties the box and the storage is expected to be unregistered;
            // 310 frames later the mob object is removed.
            Run("tap Interaction", "tap TakeAll", "tap InventoryClose", "frames 2");
            Assert.True(Count("weapon_sword_pirate") == 1 && !Get<StoragesModule>().Contains(state.InventoryId));
            Run("frames 310");
            Assert.Null(Runner.Find("Pirate"));
        }

        [Fact]
        public void DeadMobHitAgainNeitherDiesAgainNorOpensASecondLoot()
        {
            var mob = Fight("Pirate");
            var loot = Find<BoxInteraction>("Pirate").Id;
            // Hitting an already dead mob must not award XP again, add a second BoxInteraction or
            // change the box id, and only one MobDie line may appear.
            mob.Damage(50, Player.gameObject);
            Assert.True(XP == 40 && mob.GetComponents<BoxInteraction>().Length == 1 && Find<BoxInteraction>("Pirate").Id == loot);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(_out.ToString(), "MobDie"));
        }

        [Fact]
        public void GeneratorRenewsLaysOutOrRemovesDeadMobsFromTheirSavedState()
        {
            var info = Get<IslandObjectsModule>().GetIslandInfo("island");
            var loot = Get<StoragesModule>().RegisterStorage(4);
            Get<StoragesModule>().Add(loot, "res_leather", 2, 0, 1);
            // Saved states for ids 101 to 103 are preloaded: the pirate has its loot storage, its
            // config hash and a death position, while the boar and wolf have no inventory (-1).
            // The hash ties each saved state to the config it was computed from.
            info.Objects[101] = new IslandObject { Id = 101, InventoryId = loot, Hash = Config("Pirate").ComputeHash(), DieCoords = SharedVector3.FromVector(new Vector3(50, 0, -20)) };
            info.Objects[102] = new IslandObject { Id = 102, InventoryId = -1, Hash = Config("Boar").ComputeHash() };
            info.Objects[103] = new IslandObject { Id = 103, InventoryId = -1, Hash = Config("Wolf").ComputeHash() };
            // The renewal timestamps pick the outcome: the boar (0) is expected to be removed, the
            // wolf (-60) to come back alive with 80 health, and the pirate to lie dead at its
            // saved coordinates with its old loot box.
            info.RenewableObjectsTimestamps[102] = 0;
            info.RenewableObjectsTimestamps[103] = -60;
            Run("frames 3");
            Assert.True(Runner.Find("Pirate").transform.position == new Vector3(50, 0, -20) && Find<IslandMob>("Pirate").IsDead && Find<BoxInteraction>("Pirate").Id == loot);
            Run("frames 1");
            Assert.Null(Runner.Find("Boar"));
            Assert.True(Find<IslandMob>("Wolf").GetIsAlive() && Find<IslandMob>("Wolf").Health == 80);
        }

        [Fact]
        public void TraderWavesLooksAtThePlayerAndDancesWhenItLeaves()
        {
            Approach("Trader", 6);
            Run("frames 10");
            var anim = Find<Animator>("Trader");
            Assert.True(anim.IsTriggerSet("Wave") && !anim.GetBool("HipHop"));
            // The trader's first look-at weight must be above 0.9, and it must look at a point 0.7
            // above the player's position.
            Assert.True(((float[])Build.Get(anim, "_lookAtWeights"))[0] > 0.9f && anim.LookAtPosition == Player.position + Vector3.up * 0.7f);
            // Walking backward for 30 frames takes the player away, which turns HipHop on; coming
            // back turns it off again.
            Run("axis Vertical -1", "frames 30", "axis Vertical 0");
            Assert.True(anim.GetBool("HipHop"));
            Approach("Trader", 6);
            Run("frames 1");
            Assert.False(anim.GetBool("HipHop"));
        }

        [Fact]
        public void TreeBreaksAndDissolvesWhenItsChopsRunOut()
        {
            Approach("Palm", 2);
            // Two chops leave the palm standing with no Terminator. The third adds a Terminator
            // and switches to the dissolve shader, whose _dissolve value, read from the material's
            // private _floats dictionary, must be partway (0.01 to 0.45) after one frame, and the
            // palm must be gone 7 frames later.
            Run("tap Interaction", "tap Interaction", "frames 10");
            Assert.True(Runner.Find("Palm") != null && Find<Terminator>("Palm") == null);
            Run("tap Interaction", "frames 1");
            var material = Find<MeshRenderer>("PalmMesh").material;
            Assert.True(Find<Terminator>("Palm") != null && material.shader.name == "LastMaverick/vegetation_Dissolve" && ((System.Collections.Generic.Dictionary<string, float>)Build.Get(material, "_floats"))["_dissolve"] is > 0.01f and < 0.45f);
            Run("frames 7");
            Assert.Null(Runner.Find("Palm"));
        }

        [Fact]
        public void CameraFollowsTheHeadWithItsOffsetAndNoRoll()
        {
            Run("frames 3", "axis Mouse X 30", "axis Mouse Y 10", "axis Vertical 1", "frames 3");
            var head = Runner.Find("Head").transform;
            // The camera must sit at the head position plus the offset (0, 0.05, 0.1) rotated by
            // the head, within 1e-3, and must have no roll even though the head is pitched.
            Assert.True(Vector3.Distance(head.position + head.TransformDirection(new Vector3(0, 0.05f, 0.1f)), Camera.main.transform.position) < 1e-3f);
            Assert.True(Math.Abs(Camera.main.transform.eulerAngles.z) < 1e-3f && head.eulerAngles.x != 0);
        }

        [Theory, InlineData(5, 0, 5, 60, false), InlineData(1, 3, 5, 30, true)]
        public void FieldOfViewIsAConeAroundForward(float x, float y, float z, float angle, bool seen)
        {
            Assert.Equal(seen, PG.InFOV.IsInFOVInAngles(Build.Obj("Self").transform, Build.Obj("Target", null, new Vector3(x, y, z)).transform, angle));
        }

        [Theory, InlineData(0.5f, "Player", 117.5f), InlineData(0f, "Enemy", 120f)]
        public void ArmourTakesItsShareOfAHitAndAnObjectTaggedEnemyDoesNoDamage(float armour, string tag, float health)
        {
            // The Enemy case shows 120 is the unhurt health, so the player's hit on a pirate with
            // armour 0.5 removes 2.5, and a player tagged Enemy does no damage.
            Approach("Pirate", 2);
            Find<IslandMob>("Pirate").Armor = armour;
            Player.gameObject.tag = tag;
            Run("tap Attack");
            Assert.Equal(health, Find<IslandMob>("Pirate").Health);
        }

        [Fact]
        public void MobWithAnEmptyDropDiesWithoutABox()
        {
            // Setting drop_empty on the Boar's shared config means its death makes no box, and its
            // saved InventoryId stays -1.
            Config("Boar").DropID = "drop_empty";
            Fight("Boar");
            Assert.True(Find<BoxInteraction>("Boar") == null && Get<IslandObjectsModule>().GetIslandInfo("island").Objects[102].InventoryId == -1);
            Run("frames 301");
            Assert.Null(Runner.Find("Boar"));
        }

        [Fact]
        public void MobsScriptPlaysAfterTheTutorial()
        {
            Start();
            // Runs the three tutorial scripts and then the mobs script, in order, from the
            // example/scripts folder, found relative to the test binary directory.
            Array.ForEach("tutorial1 tutorial2 tutorial3 mobs".Split(' '), n => Run(File.ReadAllText(AppContext.BaseDirectory + "../../../../../example/scripts/" + n + ".txt")));
            // The regex needs Palm, a HipHop true line, Pirate, Boar and Wolf in that order, with
            // no "exception" anywhere; (?s) lets the dot cross line breaks, and the leading
            // negative lookahead scans the whole output.
            Assert.Matches("(?s)^(?!.*exception).*named Palm.*HipHop .Bool. = true.*named Pirate.*named Boar.*named Wolf", _out.ToString());
        }
    }
}
