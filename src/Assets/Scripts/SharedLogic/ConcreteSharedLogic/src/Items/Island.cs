/*
 * Island data: an id, a scene name, a name key, and an integer difficulty.
 */
namespace SharedLogic.ConcreteSharedLogic.src.Items
{
    public class Island
    {
        public string Id { get; set; }
        public string SceneName { get; set; }
        public string NameKey { get; set; }
        public int Difficult { get; set; }
    }
}
