/// <summary>
/// Achievement whose progress is saved when the application quits
/// </summary>
public interface ISaveAchvData
{
    void SaveData();
}
