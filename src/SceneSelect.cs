/*
 * Builds the scene-select screen with one SceneButton per SceneData key, each loaded with its key
 * in order. A FreashSceneChoose broadcast then highlights the current scene. The selected card
 * reports back through FreashInfo, which sets nowButton and the info text.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class SceneSelect : MonoBehaviour
{
  public LevelListMaker sceneCreator;
  public SceneButton nowButton;
  public Text info;
  void Start()
  {
    List<string> keys = Main.Sington().GetKeysBySchema("SceneData");
    // Each button i takes keys[i], so the button list must not be longer than the key list.
    List<GameObject> listButton = sceneCreator.MakeList(keys.Count);
    print("levelkeys" + keys.Count);
    for (int i = 0; i < listButton.Count; i++)
    {
      listButton[i].GetComponent<SceneButton>().LoadData(keys[i]);
    }
    // The observer is added before the broadcast, so the current card's FreashInfo reply can reach
    // this screen.
    NotificationCenter.DefaultCenter.AddObserver(this, "FreashInfo");
    NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    MultiSceneManage.GetSingle().LoadScene(Main.Sington().GetUserData().nowScene);
  }

  void FreashInfo(NotificationCenter.Notification note)
  {
    nowButton = note.sender.gameObject.GetComponent<SceneButton>();
    info.text = note.sender.gameObject.GetComponent<SceneButton>().data.info;
  }

  public void Sake()
  {
    nowButton.GetComponent<UnlockAnimate>().shake();
  }

  public void OnBack()
  {
    ChangeScene.StartChange("Cover", 2);
  }

  public void OnNext()
  {
    // A locked map is not entered: its card shakes instead, as SceneButton.OnClick lets only an unlocked card in.
    if (!nowButton.data.isunlcok)
    {
      Sake();
      return;
    }
    if (MultiSceneManage.GetSingle().CheckDestroyScene(Main.Sington().GetUserData().nowScene))
    {
      DOVirtual.DelayedCall(0.1f, () =>
       {
         MultiSceneManage.GetSingle().LoadScene(Main.Sington().GetUserData().nowScene);
         Loading.LoadScene("ingame", "Loading");
       });
    }
    else
    {
      MultiSceneManage.GetSingle().LoadScene(Main.Sington().GetUserData().nowScene);
      Loading.LoadScene("ingame", "Loading");
    }
  }
}
