/// <summary>
/// Two enums whose members take implicit values from zero, so AutoType.Xian is 3 and
/// TaskType.AllSpeed is 13.
/// </summary>
public enum AutoType
{
    Sell,
    Nor,
    Sign,
    Xian
}
public enum TaskType
{
    OnePropa,
    Propa,
    Peo,
    Mon,
    Stole,
    UpEquip,
    UpFood,
    UpVeg,
    UpAssist,
    GetVeg,
    ULFood,
    ULPeo,
    ULVeg,
    AllSpeed
}
