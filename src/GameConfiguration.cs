using GameDataEditor;

/// <summary>
/// Free-mode unlock rule: free mode opens once the stars won over all levels reach NeedUnlockStar.
/// </summary>
public static class GameConfiguration
{
    public static int NeedUnlockStar = 30;

    public static int GetNowUnLockStar()
    {
        int stars = 0;
        GDELevelDataData level;
        foreach (string key in Main.Sington().GetKeysBySchema("LevelData"))
        {
            if (Main.Sington().GetGameDate().TryGetCustom(key, out level))
            {
                stars += level.nowStars;
            }
        }
        return stars;
    }
}
