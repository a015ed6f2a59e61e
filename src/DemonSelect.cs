/*
 * Runs a click-started demon pick on a picture plane. OnMouseDown only raises a flag. Update then
 * waits 0.7 seconds, flashes a random mask material every frame until fSpecTimer seconds have
 * passed, and locks in one random portrait index. The chosen portrait stays shown until the left
 * mouse button is held, which moves it from arrDemonPortraits into listDefeated and loads the Game
 * scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class DemonSelect : MonoBehaviour
{
    public Material[] arrRandomMask;
    public List<Material> arrDemonPortraits = new List<Material>();
    private List<Material> listDefeated = new List<Material>();
    public GameObject goPicPlane;
    private bool bIsMoved;
    private Vector3 vecOriginalPos;
    public float fSpecTimer = 5.0f;
    private float specTimer;
    public float MaxTimer;
    private float timer;
    private int iChosen;

    // Use this for initialization
    void Start()
    {
        goPicPlane.SetActive(false);
        vecOriginalPos = goPicPlane.transform.parent.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (bIsMoved)
        {
            if (specTimer >= fSpecTimer)
            {
                // Picked once, in the frame the spectacle time runs out; clearing bIsMoved sends
                // later frames to the portrait branch below.
                iChosen = Random.Range(0, arrDemonPortraits.Count);
                bIsMoved = false;
            }
            else
            {
                if (timer >= 0.7f)
                {
                    goPicPlane.SetActive(true);
                    goPicPlane.transform.GetComponent<Renderer>().
                        material = arrRandomMask[Random.Range(0, arrRandomMask.Length)];
                }
                else
                {
                    timer += Time.deltaTime;
                }

                specTimer += Time.deltaTime;
            }
        }
        else if (specTimer >= fSpecTimer)
        {
            goPicPlane.transform.GetComponent<Renderer>().
                material = arrDemonPortraits[iChosen];

            if (Input.GetMouseButton(0))
            {
                listDefeated.Add(arrDemonPortraits[iChosen]);
                arrDemonPortraits[iChosen] = null;

                // Removes the nulled slot, so the list shrinks by one entry.
                while (arrDemonPortraits.Contains(null))
                {
                    arrDemonPortraits.Remove(null);
                }
                Application.LoadLevel("Game");
            }
        }
    }

    void OnMouseDown()
    {
        bIsMoved = true;
    }

}
