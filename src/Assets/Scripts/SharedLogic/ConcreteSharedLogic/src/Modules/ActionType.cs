/*
 * Action kinds that StatisticModule counts. Kill is the only value.
 */
namespace SharedLogic.ConcreteSharedLogic.src.Modules
{
    public enum ActionType
    {
        Kill
    }
}
