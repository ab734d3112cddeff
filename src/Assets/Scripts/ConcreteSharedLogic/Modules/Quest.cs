/*
 * Quest definition type with no members of its own, loaded from the quests section of Definitions.
 */
namespace ConcreteSharedLogic.Modules
{
    public class Quest
    {
    }
}
