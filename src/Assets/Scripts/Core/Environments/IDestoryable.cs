/*
 * Declares one parameterless DestroyThis method for implementers.
 */
namespace Core.Environments
{
    public interface IDestoryable
    {
        void DestroyThis();
    }
}
