/*
 * Shows an integer in a Text and animates changes toward new values. Enabling starts the DoUpdate
 * coroutine, which subclasses override to feed values into FreashCoins. Disabling stops it and
 * snaps the text to the last value. FreashCoins counts toward a new value over one second and
 * ignores further values until that count ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
public class NumberShowWithAnim : MonoBehaviour {
    public Text text;
    private int money = 232;
    private bool firstEnter = true;
    private bool FreshFlag = true;
    private Coroutine updateCoroutine;

    // Use this for initialization
    void Start()
    {
    }
    public virtual void OnEnable()
    {
        StartUpdate();
    }
    public virtual void OnDisable()
    {
        StopUpdate();
        // Disabling also stops a running count before its callback, so it is finished here.
        FreshFlag = true;
        text.text = money.ToString();
    }
    public void StartUpdate()
    {
        updateCoroutine = StartCoroutine(DoUpdate());
    }
    public void StopUpdate()
    {
        if (updateCoroutine != null)
        {
            StopCoroutine(updateCoroutine);
            updateCoroutine = null;
        }
    }
    public virtual System.Collections.IEnumerator DoUpdate()
    {
        yield return null;
    }
    public void FreashCoins(int targetNumber)
    {
        if (!FreshFlag) { return; }
        // The first value is shown at once, with no counting and no sound.
        if (firstEnter)
        {
            text.text = targetNumber.ToString();
            money = targetNumber;
            firstEnter = false;
        }
        if (targetNumber != money)
        {
            FreshFlag = false;
            money = targetNumber;
            // Counting starts from what is shown rather than from the old value, so text must hold
            // a plain integer.
            int shownNumber = int.Parse(text.text);
            StartCoroutine(DoAnim(text, shownNumber, targetNumber, 1, () => { FreshFlag = true; }));
            MasterAudio.PlaySound("GetReward");
        }
    }
    public System.Collections.IEnumerator DoAnim(Text numberText, int from, int to, float time = 2, System.Action callback = null)
    {
        float timer = 0;
        while (timer <= time)
        {
            // When TimeManager.scale is zero, unscaled time drives the count instead of
            // Time.deltaTime.
            if (TimeManager.scale == 0)
            {
                timer += Time.unscaledDeltaTime;
            }
            else
            {
                timer += Time.deltaTime;
            }
            // Linear interpolation truncated to int: counting from 100 to 200 over 1 s shows 150
            // when timer reaches 0.5.
            numberText.text = ((int)(from + (timer / time) * (to - from))).ToString();
            yield return null;
        }
        // The last loop step can overshoot time, so the exact target is written after the loop.
        numberText.text = to.ToString();
        if (callback != null)
        {
            callback();
        }
    }
    public static class CoroutineUtil
    {
        /// <summary>
        /// Waits the given number of real-time seconds, unaffected by time scale
        /// </summary>
        public static System.Collections.IEnumerator WaitForRealSeconds(float time)
        {
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + time)
            {
                yield return null;
            }
        }
    }
}
