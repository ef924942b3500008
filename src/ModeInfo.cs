/*
 * Stores mode flags and the car's last position and rotation in PlayerPrefs, using the public
 * string fields as keys. GetSington builds a holder object that survives scene loads. Start sets
 * the flags to 0 only once, guarded by a separate first-run key. Free mode counts as unlocked when
 * the star total meets the threshold, or once that unlock has been written.
 */
using UnityEngine;

public class ModeInfo : MonoBehaviour
{
  static ModeInfo sington;
  public string IsFreeMode = "IsFreeMode";
  public string FreeModeIsUnLock = "FreeModeIsUnLock";
  public string HaveEnteredFreeMode = "HaveEnteredFreeMode";
  public string carPosition_X = "carPosition_X";
  public string carPosition_Y = "carPosition_Y";
  public string carPosition_Z = "carPosition_Z";
  public string carAngle_X = "carAngle_X";
  public string carAngle_Y = "carAngle_Y";
  public string carAngle_Z = "carAngle_Z";

  public static ModeInfo GetSington()
  {
    if (sington == null)
    {
      GameObject go = new GameObject();
      go.name = "ModeInfoSington";
      DontDestroyOnLoad(go);
      sington = go.AddComponent<ModeInfo>();
    }
    return sington;
  }

  public void StoreCarPosition(Vector3 position, Vector3 angle)
  {
    PlayerPrefs.SetFloat(carPosition_X, position.x);
    PlayerPrefs.SetFloat(carPosition_Y, position.y);
    PlayerPrefs.SetFloat(carPosition_Z, position.z);
    PlayerPrefs.SetFloat(carAngle_X, angle.x);
    PlayerPrefs.SetFloat(carAngle_Y, angle.y);
    PlayerPrefs.SetFloat(carAngle_Z, angle.z);
  }

  /// <summary>
  /// Reads back what StoreCarPosition wrote. A missing key reads as 0, so before any store this
  /// returns the origin.
  /// </summary>
  public Vector3 oldCarPosition()
  {
    return new Vector3(PlayerPrefs.GetFloat(carPosition_X), PlayerPrefs.GetFloat(carPosition_Y), PlayerPrefs.GetFloat(carPosition_Z));
  }

  public Vector3 oldCarAngle()
  {
    return new Vector3(PlayerPrefs.GetFloat(carAngle_X), PlayerPrefs.GetFloat(carAngle_Y), PlayerPrefs.GetFloat(carAngle_Z));
  }

  void Start()
  {
    GameStartSet();
  }

  public void GameStartSet()
  {
    // The first-run key is written last, so the flags are reset only on the first Start that finds
    // it at 0.
    if (PlayerPrefs.GetInt("FristTime_Set", 0) == 0)
    {
      PlayerPrefs.SetInt(IsFreeMode, 0);
      PlayerPrefs.SetInt(FreeModeIsUnLock, 0);
      PlayerPrefs.SetInt(HaveEnteredFreeMode, 0);
      PlayerPrefs.SetInt("FristTime_Set", 1);
    }
  }


  public bool IsInFreeMode()
  {
    if (PlayerPrefs.GetInt(IsFreeMode) == 1)
    {
      return true;
    }
    return false;
  }

  public bool UnlockFreeMode()
  {
    // Reaching the threshold stores the unlock, so later calls return true from the stored flag
    // whatever the current count is.
    if (GameConfiguration.GetNowUnLockStar() >= GameConfiguration.NeedUnlockStar)
    {
      PlayerPrefs.SetInt(FreeModeIsUnLock, 1);
      return true;
    }
    if (PlayerPrefs.GetInt(FreeModeIsUnLock) == 1)
    {
      return true;
    }
    return false;
  }

  public int NowStarNumber()
  {
    int nowCount = 0;
    // Sums stars over level indices 0 to 64.
    for (int i = 0; i < 65; i++)
    {
      nowCount += Main.Sington().GetNowLevelData(i).nowStars;
    }
    return nowCount;
  }

}
