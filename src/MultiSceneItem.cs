/// <summary>
/// Root of a loaded map scene and its per-scene data: ModeInfo's saved bus pose and flags, with every
/// PlayerPrefs key prefixed by the scene name, plus the passengers already seated at start.
/// </summary>
public class MultiSceneItem : ModeInfo
{
    public string sceneName;
    public int nowPeopleNumber;

    void Awake()
    {
        if (!string.IsNullOrEmpty(sceneName))
        {
            SetSceneName(sceneName);
        }
    }

    public void SetSceneName(string key)
    {
        sceneName = key;
        string p = key + "_";
        IsFreeMode = p + "IsFreeMode";
        FreeModeIsUnLock = p + "FreeModeIsUnLock";
        HaveEnteredFreeMode = p + "HaveEnteredFreeMode";
        carPosition_X = p + "carPosition_X";
        carPosition_Y = p + "carPosition_Y";
        carPosition_Z = p + "carPosition_Z";
        carAngle_X = p + "carAngle_X";
        carAngle_Y = p + "carAngle_Y";
        carAngle_Z = p + "carAngle_Z";
    }
}
