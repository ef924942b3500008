/*
 * Stores the chosen control scheme under PlayerPrefs key "CtrlType" and shows only the matching
 * yess marker. Choose1, Choose2 and Choose3 pass indices 0 to 2.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour
{
    public enum CtrlType
    {
        Buttons,
        SteeringWheel,
        Tilt,



    }
    public CtrlType nowType;
    public GameObject[] yess;

    public int nowChoose;
    // Use this for initialization
    void Start()
    {
        nowChoose = PlayerPrefs.GetInt("CtrlType", 0);
        Freash();
    }


    void Freash()
    {
        for (int i = 0; i < yess.Length; i++)
        {
            yess[i].SetActive(false);
        }

        // The stored or passed index must be within yess, since it is not range-checked here.
        yess[nowChoose].SetActive(true);
    }

    public void Choose1()
    {
        Choose(0);
    }
    public void Choose2()
    {
        Choose(1);
    }
    public void Choose3()
    {
        Choose(2);
    }
    /// <summary>
    /// 改变控制类型
    /// </summary>
    public void Choose(int id)
    {
        nowChoose = id;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        // 0 is Buttons, 1 is SteeringWheel, 2 is Tilt, following enum order.
        nowType = (CtrlType)id;
        Freash();
    }
}
