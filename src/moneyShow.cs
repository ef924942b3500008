/*
 * Shows the player's money by polling the user data every half second and passing it to
 * FreashCoins, which animates changes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

// 用于显示金币
public class moneyShow:NumberShowWithAnim {
    public enum moneyType
    {
        money
    };
    public moneyType _moneyType;


    public override void OnEnable()
    {
        base.OnEnable();
    }
    public override void OnDisable()
    {
        base.OnDisable();
    }

    public override System.Collections.IEnumerator DoUpdate()
    {
        FreashCoins(Main.Sington().GetUserData().money);
        while (true)
        {
            // While TimeManager.scale is zero, the wait uses real seconds instead of the scaled
            // WaitForSeconds.
            if (TimeManager.scale == 0)
            {
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }
            FreashCoins(Main.Sington().GetUserData().money);
        }
    }
}
