/*
 * Shows a one-minute countdown as 11:59:ss pm and switches Display to the lose material at 60
 * ticks. A tick comes every fSpeedRate/100 seconds, which is one second at the default 100. Each
 * tick adds one, then applies any pending TimeBonus, clamped to ±30, and clears it. Positive
 * bonuses bring midnight nearer. At Timer 50 a bonus of -12 gives 38, and Timer never drops below
 * 0.
 */
using UnityEngine;

public class GameTime : MonoBehaviour
{
    public static int TimeBonus = 0;

    private float MaxTimer = 60f;
    private float Timer;
    public float fSpeedRate = 100.0f;

    private float fDelta;
    public Light dirLight;
    public GameObject Display;
    public Material matLose;

    // Use this for initialization
    void Start()
    {
        TimeBonus = 0;
        GetComponent<TextMesh>().text = "11:59:00 pm";
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (fDelta >= fSpeedRate / 100.0f)
        {
            fDelta = 0;

            ++Timer;
            if (Timer >= MaxTimer)
            {
                GetComponent<TextMesh>().text = "12:00:00 am";
                Display.transform.GetComponent<Renderer>().material = matLose;
                Display.SetActive(true);
            }
            else
            {
                GetComponent<TextMesh>().text = "11:59:" +
                    ((int)Timer).ToString("00") + " pm";
            }

            // The bonus is applied after the text is set, so it shows on the next tick.
            if (TimeBonus != 0)
            {
                if (TimeBonus <= -30)
                {
                    TimeBonus = -30;
                }
                else if (TimeBonus >= 30)
                {
                    TimeBonus = 30;
                }

                Timer += TimeBonus;
                if (Timer < 0)
                {
                    Timer = 0;
                }

                TimeBonus = 0;
            }
        }
        else
        {
            fDelta += Time.deltaTime;
        }
    }
}
