/*
 * Empty marker interface. Its implementers can be kept in AutoHarvestObject.Inputs.
 */
namespace Core.Character.InputSpace
{
    public interface IAutoHarvestInput
    {
    }
}
