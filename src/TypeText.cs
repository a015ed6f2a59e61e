/*
 * Types this TextMesh's initial text out one letter at a time. Once the full text is shown, a set
 * chain text appears after MaxTimer seconds. With no chain, the static AllDone is raised;
 * FadeEffectUI waits on it, and this text's renderer hides a second later.
 */
using UnityEngine;
using System.Collections;

public class TypeText : MonoBehaviour
{
    public float MaxTimer;
    private float timer;
    private float hideTimer;
    public float letterPause = 0.2f;

    string message;
    TextMesh textComp;

    public TextMesh chain;
    public static bool AllDone = false;

    // Use this for initialization
    void Awake ()
    {
        // AllDone is static and survives scene loads, so it is cleared before typing starts.
        AllDone = false;
        if (chain != null)
        {
            chain.gameObject.SetActive(false);
        }
	}

    // Use this for initialization
    void Start ()
    {
        textComp = GetComponent<TextMesh>();
        message = textComp.text;
        textComp.text = string.Empty;
        StartCoroutine(TypeOut());
    }

    void Update()
    {
        if (message == textComp.text)
        {
           if(chain != null)
            {
                if (timer >= MaxTimer)
                {
                    timer = 0.0f;
                    chain.gameObject.SetActive(true);
                }
                else
                {
                    timer += Time.deltaTime;
                }
            }
            else
            {
                AllDone = true;
            }
        }

        // After AllDone, this text hides one second later.
        if (AllDone && gameObject.GetComponent<Renderer>().enabled)
        {
            if(hideTimer >= 1)
            {
                gameObject.GetComponent<Renderer>().enabled = false;
            }
            else
            {
                hideTimer += Time.deltaTime;
            }
        }
    }

    IEnumerator TypeOut()
    {
        foreach(var letter in message.ToCharArray())
        {
            textComp.text += letter;
            // Each letter waits one frame plus letterPause: ten letters at 0.2 seconds take just
            // over two seconds.
            yield return 0;
            yield return new WaitForSeconds(letterPause);
        }
    }
}
