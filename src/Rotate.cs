/*
 * Arranges the children evenly on a circle around this object and, while bDebugRot is set, spins
 * the whole ring about z.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public static bool IsDir = false;

    public float fRotSpeed = 10.0f;
    private float fRotSpeedExt = 0.0f;
    private float fRotSamples = 6.0f;
    public float fRadius = 5.0f;

    public bool bDebugRot = false;
    public bool bDebugSpd = false;

    // Use this for initialization
    void Start ()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            // Child i sits at angle 2πi/n measured from +y towards +x; with four children and
            // radius 5 they land at (0,5), (5,0), (0,-5) and (-5,0) from the parent.
            float t = i * 1.0f / transform.childCount;
            float rad = t * Mathf.PI * 2;
            float x = Mathf.Sin(rad) * fRadius;
            float y = Mathf.Cos(rad) * fRadius;

            Vector3 myVec = new Vector3(x, y, 0) + 
                transform.position;
            
            transform.GetChild(i).transform.position = myVec;
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (bDebugSpd)
        {
            bDebugSpd = false;
            // One-shot: the flag clears itself and draws a random extra speed up to fRotSpeed.
            fRotSpeedExt = Random.Range(0.0f, fRotSpeed);

            Debug.Log("Speed Boost: " + fRotSpeedExt.ToString());
        }

        if (bDebugRot)
        {
            // The static IsDir sets direction for every Rotate at once; at speed 10 with no boost
            // the ring turns 60 degrees a second.
            if (IsDir)
            {
                transform.Rotate(0, 0.0f, -1.0f * fRotSamples * (fRotSpeed + fRotSpeedExt) * 
                    Time.deltaTime);
            }
            else
            {
                transform.Rotate(0, 0.0f, fRotSamples * (fRotSpeed + fRotSpeedExt) * 
                    Time.deltaTime);
            }
        }
    }

    
}
