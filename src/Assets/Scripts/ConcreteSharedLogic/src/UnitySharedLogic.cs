/*
 * Scene singleton that creates the shared logic container in Awake, after the base singleton
 * setup.
 */
namespace ConcreteSharedLogic.src
{
    public class UnitySharedLogic : SingletonMonoBehaviour<UnitySharedLogic>
    {
        public SharedLogicContainer SharedLogic { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            SharedLogic = new SharedLogicContainer();
        }
    }
}
