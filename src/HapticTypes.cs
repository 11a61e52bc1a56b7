/// <summary>
/// Seven haptic kinds, numbered implicitly from Selection at zero.
/// </summary>
public enum HapticTypes
{
    Selection,
    Success,
    Warning,
    Failure,
    LightImpact,
    MediumImpact,
    HeavyImpact
}
