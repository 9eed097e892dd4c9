/// <summary>
/// What CCalculation.Buy upgrades after paying; cast to int it is Buy's tType.
/// </summary>
public enum SaveType
{
    // The meditation heal, mHeal.
    Health = 0,
}
