namespace ConcreteSharedLogic.Modules
{
    public class Quest
    {
        public string Id { get; set; }
        public string NameKey { get; set; }
    }
}
