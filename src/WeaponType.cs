/// <summary>
/// Bow enemies show an aim arc (SniperTrajectory); every other weapon shows the firing fan.
/// </summary>
public enum WeaponType
{
    Rifle = 0,
    Bow = 1,
}
