/*
 * Drives an intro fade and then a flashing hand-off to the Summon Room scene. FadeFunc, called
 * from outside, plays the audio, fades myPanel to transparent and starts Update lerping the camera
 * background towards grey. FixedUpdate waits for TypeText.AllDone, then cycles the flash materials
 * for fSpecTimer seconds. After that it turns the background white and loads Summon Room while the
 * left mouse button is held.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeEffectUI : MonoBehaviour {
    public Image myPanel;
    private Color colorToFadeTo;
    public Material[] matFlashes;
    public GameObject goFlashyBG;
    public TextMesh txtSwitcher;
    private float fadeTime = 1.0f;
    private float greyTime = 3.0f;
    public float fSpecTimer = 5.0f;
    private Color colorFadeOut = new Color(27.0f / 255.0f, 27.0f / 255.0f, 27.0f / 255.0f);
    public float MaxTimer;
    private float timer;
    private float fadeStart;
    private bool isReady;

    private float specTimer;
    private int iCount;
    private float ffTimer;

    // Use this for initialization
    void Awake ()
    {
        isReady = false;

        goFlashyBG.gameObject.SetActive(false);
        txtSwitcher.gameObject.SetActive(false);
	}
	
	public void FadeFunc()
    {
        GetComponent<AudioSource>().Play();

        colorToFadeTo = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        myPanel.CrossFadeColor(colorToFadeTo, fadeTime, true, true);
        fadeStart = Time.time;
        isReady = true;
    }

    void Update()
    {
        if (isReady)
        {
            // Fades over greyTime seconds from the FadeFunc call.
            float t = Mathf.InverseLerp(fadeStart, fadeStart + greyTime, Time.time);

            // With greyTime 3, one and a half seconds after FadeFunc t is 0.5 and each channel
            // sits halfway between white and colorFadeOut; InverseLerp keeps t at 1 after that.
            Camera.main.backgroundColor = Color.Lerp(colorToFadeTo, colorFadeOut, t);
        }
        else
        {
            return;
        }

        if (Camera.main.backgroundColor == colorFadeOut)
        {
            isReady = false;
        }

        // Runs only in the frame isReady is cleared, since later frames return early above.
        if (!TypeText.AllDone && Camera.main.backgroundColor == colorFadeOut)
        {
            txtSwitcher.gameObject.SetActive(true);
        }
    }

    void FixedUpdate()
    {
        // Time.deltaTime reads the fixed step here, so both timers count fixed-update time.
        if (TypeText.AllDone)
        {
            if (specTimer >= fSpecTimer)
            {
                Camera.main.backgroundColor = Color.white;
                goFlashyBG.SetActive(false);

                if (Input.GetMouseButton(0))
                {
                    Application.LoadLevel("Summon Room");
                }
            }
            else
            {
                if (ffTimer >= 0.7f)
                {
                    goFlashyBG.SetActive(true);
                    goFlashyBG.transform.GetComponent<Renderer>().
                        material = matFlashes[iCount];
                    // Wraps after the last flash: with three materials the index runs 0, 1, 2, 0.
                    ++iCount;
                    if (iCount == matFlashes.Length)
                    {
                        iCount = 0;
                    }
                }
                else
                {
                    ffTimer += Time.deltaTime;
                }

                specTimer += Time.deltaTime;
            }
        }
    }

    void OnMouseDown()
    {
    }
}
