using EasyExcelGenerated;

/// <summary>
/// A guest and the dish (FoodConfig id) it came to eat.
/// </summary>
public class CustomerAndFood
{
    public CustomerConfig config;
    public string eatFond;
}
