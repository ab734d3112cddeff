/*
 * Resolves quests by id from the loaded definitions and keeps a list of taken quests with no
 * duplicates or nulls. It also stores boolean quest parameters keyed by parameter type and quest
 * id, where setting the same key again overwrites its value.
 */
using System.Collections.Generic;
using ConcreteSharedLogic.src.Items;

namespace ConcreteSharedLogic.Modules
{
    public class QuestModule
    {
        public enum QuestParameterType
        {
            IsTaken
        }

        private readonly List<Quest> _takenQuests = new List<Quest>();
        private readonly Dictionary<(QuestParameterType, string), bool> _states = new Dictionary<(QuestParameterType, string), bool>();

        public Quest GetQuestByID(string questId)
        {
            return Definitions.Get<Quest>(questId);
        }

        public void TakeQuest(Quest quest)
        {
            if (quest != null && !_takenQuests.Contains(quest))
            {
                _takenQuests.Add(quest);
            }
        }

        public void SetQuestState(QuestParameterType parameter, string questId, bool value)
        {
            _states[(parameter, questId)] = value;
        }
    }
}
