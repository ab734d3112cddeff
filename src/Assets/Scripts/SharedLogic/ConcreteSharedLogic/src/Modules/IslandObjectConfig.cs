namespace SharedLogic.ConcreteSharedLogic.src.Modules
{
    public class IslandObjectConfig
    {
        public string ConfigID { get; set; }
        public int ObjectID { get; set; }
        public string DropID { get; set; }
        public bool IsRenewable { get; set; }
        public long TimeToRenew { get; set; }

        public int ComputeHash()
        {
            var hash = 17;
            hash = hash * 31 + GetStableHash(ConfigID);
            hash = hash * 31 + ObjectID;
            hash = hash * 31 + GetStableHash(DropID);
            hash = hash * 31 + (IsRenewable ? 1 : 0);
            hash = hash * 31 + TimeToRenew.GetHashCode();
            return hash;
        }

        private static int GetStableHash(string text)
        {
            var hash = 0;
            if (text != null)
            {
                foreach (var c in text)
                {
                    hash = hash * 31 + c;
                }
            }
            return hash;
        }
    }
}
