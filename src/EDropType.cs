/// <summary>
/// How a jewel was dropped; cast to int it is CPFJewelry.mDropType, where 0 is a fairy's normal
/// drop and 1 an event drop.
/// </summary>
public enum EDropType
{
    _Nor_ = 0,
}
