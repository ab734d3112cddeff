/*
 * Base for the scene tests: the constructor sends Console output into _out, zeroes the four input
 * axes, unlocks movement and clears the static tutorial callbacks so state from an earlier test
 * does not carry over. A subclass then calls Load or Start to build a Runner and feeds it scripts
 * through Run, while the static helpers read modules, components and private fields of the loaded
 * scene.
 */
using System;
using System.IO;
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Modules;
using Core.Building;
using Core.Character;
using Core.Character.FirstPersonHands;
using Core.Interactions.Concrete;
using Host;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;

namespace Game.Tests
{
    public abstract class SceneTest
    {
        protected readonly StringWriter _out = new StringWriter();
        private Runner _runner;

        protected SceneTest()
        {
            // Output is captured so tests can search the logged lines for sounds, text and
            // exceptions.
            Console.SetOut(_out);
            foreach (var axis in new[] { "Horizontal", "Vertical", "Mouse X", "Mouse Y" })
            {
                Input.SetAxis(axis, 0);
            }
            FirstPersonControl.IsLockMove = false;
            BuildUnit.OnTutorBuild = null;
            FurnUnit.OnTutorBuild = null;
            ChopInteraction.OnTutorChop = null;
            PickupInteraction.OnTutorPickup = null;
        }

        protected static TutorialStep Step => Get<TutorialModule>().GetStep();

        protected static T Get<T>() where T : class => UnitySharedLogic.Instance.SharedLogic.Get<T>();

        protected static T Find<T>(string name) => Runner.Find(name).GetComponent<T>();

        protected static int Count(string id) => Get<PlayerInventoryModule>().Count(id);

        /// <summary>
        /// XP and Health read private fields through Build.Get, so they work only once a scene with
        /// those objects is loaded.
        /// </summary>
        protected static int XP => (int)Build.Get(Get<ConcreteSharedLogic.Modules.ExperienceModule>(), "_xp");

        protected static float Health => (float)Build.Get(Find<PlayerHealth>("Player"), "_health");

        protected void Load(string scene)
        {
            _runner = new Runner(scene, _out);
        }

        /// <summary>
        /// Always loads "island"; the tutorial step is set before any frame runs, and the position
        /// moves the player without running a frame.
        /// </summary>
        protected void Start(TutorialStep? step = null, Vector3? position = null)
        {
            Load("island");
            if (step.HasValue)
            {
                Get<TutorialModule>().SetStep(step.Value);
            }
            if (position.HasValue)
            {
                Runner.Find("Player").transform.position = position.Value;
            }
        }

        protected void Run(params string[] scripts)
        {
            foreach (var script in scripts)
            {
                // Each string runs as its own script, in order, against the same Runner; Load or
                // Start must come first because _runner is set only there.
                _runner.RunScript(new StringReader(script));
            }
        }
    }
}
