/*
 * Shows the win combo as a row of panel copies and ends the round once they are all hit. Start
 * clones goPanel once per seqWinCombo material and names each clone after its material. Update
 * destroys a panel whose name equals the last clicked symbol name, counts the hit and sets a -25
 * time bonus. When the hit count reaches the panel count, or bIsAutoWin is set, it flashes random
 * masks from 0.7 seconds on and loads Summon Room after fSpecTimer seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class WinComboDisplay : MonoBehaviour
{
    public GameManager gameManager;
    public GameObject goPanel;

    private int iHitTotal;
    private int iMaxHit;
    public bool bIsAutoWin;

    private List<GameObject> listWinHand = new List<GameObject>();
    public float fSpecTimer = 5.0f;
    private float specTimer;

    public List<Material> arrRandomMask = new List<Material>();
    public float MaxTimer;
    private float timer;
    public GameObject goPicPlane;
    public float fShift = 1.0f;

    // Use this for initialization
    void Awake ()
    {
        iHitTotal = 0;
    }

    // Use this for initialization
    void Start ()
    {
        float startX = goPanel.transform.position.x;
        iMaxHit = gameManager.seqWinCombo.Count;

        for (int i = 0; i < iMaxHit; ++i)
        {
            Vector3 vecPanelPos = goPanel.transform.position;
            // Panels step right by fShift: with startX 2 and fShift 1, three panels sit at x 2, 3
            // and 4.
            vecPanelPos = new Vector3(startX + fShift * i, vecPanelPos.y, vecPanelPos.z);

            GameObject go = Instantiate(goPanel, vecPanelPos,
                goPanel.transform.rotation) as GameObject;
            go.transform.GetComponent<Renderer>().material = gameManager.seqWinCombo[i];
            go.name = gameManager.seqWinCombo[i].name;
            listWinHand.Add(go);
        }
	}

    // Update is called once per frame
    void Update ()
    {
        for (int i = 0; i < listWinHand.Count; ++i)
        {
            // A destroyed panel reads as null in later frames, so each panel counts once toward
            // iHitTotal.
            GameManager.DemonIsHit = listWinHand[i] != null && listWinHand[i].name == TouchSymbol.TileName;

            if (GameManager.DemonIsHit)
            {
                DestroyObject(listWinHand[i]);

                ++iHitTotal;
                GameTime.TimeBonus = -25;

                GameManager.DemonIsHit = false;
            }
        }

        if (iHitTotal == iMaxHit || bIsAutoWin)
        {
            if (specTimer >= fSpecTimer)
            {
                Application.LoadLevel("Summon Room");
            }
            else
            {
                if (timer >= 0.7f)
                {
                    goPicPlane.SetActive(true);
                    goPicPlane.transform.GetComponent<Renderer>().
                        material = arrRandomMask[Random.Range(0, arrRandomMask.Count)];
                }
                else
                {
                    timer += Time.deltaTime;
                }

                specTimer += Time.deltaTime;
            }
        }
    }
}
