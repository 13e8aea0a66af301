/// <summary>
/// Value record for one achievement step: an id, a target count and an optional car id.
/// </summary>
public struct AchvData
{
    public string id;
    public string carId;
    public int count;

    public AchvData(string id, int count, string carId = "")
    {
        this.id = id;
        this.count = count;
        this.carId = carId;
    }
}
