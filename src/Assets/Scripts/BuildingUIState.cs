/// <summary>
/// Visibility states of the building UI: hidden or shown.
/// </summary>
public enum BuildingUIState
{
    Hide,
    Show
}
