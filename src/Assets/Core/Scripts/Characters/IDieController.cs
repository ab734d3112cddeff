/*
 * Contract for killing a character at once or with delayed destruction.
 */
namespace Core.Character
{
    public interface IDieController
    {
        void Die();
        void DieWithDestroy(float delay);
    }
}
