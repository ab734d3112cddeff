/*
 * Builds every game logic module once and stores each under its concrete type. The shared storages
 * module, the drop module and a single EventManager are passed into the modules that need them.
 * Get looks a module up by that exact type, so asking for a base type, an interface or an
 * unregistered type throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using ConcreteSharedLogic.Modules;
using ConcreteSharedLogic.src.Modules;
using SharedLogic.ConcreteSharedLogic.src.Modules;

namespace ConcreteSharedLogic.src
{
    public class SharedLogicContainer
    {
        private readonly Dictionary<Type, object> _modules = new Dictionary<Type, object>();

        public EventManager EventManager { get; private set; }

        public SharedLogicContainer()
        {
            EventManager = new EventManager();
            var storages = new StoragesModule();
            var drops = new DropModule();
            Register(storages);
            Register(drops);
            Register(new PlayerInventoryModule(storages));
            Register(new EquipmentModule(storages));
            Register(new ProVersionModule(storages, drops));
            Register(new TutorialModule());
            Register(new IslandObjectsModule());
            Register(new StatisticModule());
            Register(new QuestModule());
            Register(new PlayerStatsModule(EventManager));
            Register(new GlobalMapRegionModule(EventManager));
            Register(new RandomIslandsGeneratorModule(EventManager));
            Register(new ExperienceModule());
        }

        public T Get<T>() where T : class
        {
            return (T)_modules[typeof(T)];
        }

        private void Register(object module)
        {
            // Modules are keyed by runtime type, so registering two modules of the same type keeps
            // the later one.
            _modules[module.GetType()] = module;
        }
    }
}
