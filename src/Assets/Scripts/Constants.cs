/// <summary>
/// Build-wide flag, with the pro version switched off.
/// </summary>
public static class Constants
{
    public const bool IsProVersion = false;
}
