/*
 * Names the two character movement styles, walking and running.
 */
namespace Core.Character
{
    public enum MoveStyle
    {
        Walk,
        Run
    }
}
