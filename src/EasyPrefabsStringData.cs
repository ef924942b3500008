/// <summary>
/// One saved key/value pair of an EasyPrefabExData component.
/// </summary>
[System.Serializable]
public class EasyPrefabsStringData
{
    public string key = string.Empty;
    public string value = string.Empty;
}
