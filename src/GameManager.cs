/*
 * Deals symbol textures and spawns tiles in batches. Start shuffles the texture pool, gives each
 * symbol a different pool texture, then shuffles the symbols. LateUpdate spawns one tile per
 * maxTimer seconds until iStackSize exist, then stops. A click flagged through the static
 * IsClicked re-textures the clicked symbol with an unused texture and drops destroyed tiles;
 * spawning restarts only once none remain. The static fields carry click and bottom-tile state
 * between TouchSymbol, TileDispose and this class.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    public static string strBottomMostName = string.Empty;

    public List<Material> listAllTextures = new List<Material>();
    public List<GameObject> listSymbols = new List<GameObject>();

    private List<Material> listTileStack = new List<Material>();
    public int iStackSize = 3;
    public GameObject goGenericObject;
    private float timer = 1.0f;
    private float maxTimer = 1.0f;

    public List<Material> seqWinCombo = new List<Material>();
    public static bool IsClicked;
    public static GameObject ClickedTile;
    public static bool DemonIsHit;

    private int iCount;
    private bool bIsGenerated = true;
    public bool bGameIsOver;
    public Light worldLight;
    private List<GameObject> goCurrTile = new List<GameObject>();

    private bool firstPass;

    /// <summary>
    /// Static fields outlive scene loads, so the shared click state is cleared here at scene start.
    /// </summary>
    void Awake()
    {
        IsClicked = false;
        DemonIsHit = false;
        TouchSymbol.ResetGlobal();
    }

    // Use this for initialization
    void Start()
    {
        // Shuffle of all textures.
        for (int i = listAllTextures.Count - 1; i > 0; --i)
        {
            // Fisher–Yates step: with four textures, i runs 3, 2, 1 and each swap partner is drawn
            // from indices 0 to i.
            int rand = Random.Range(0, i + 1);
            Material temp = listAllTextures[i];
            listAllTextures[i] = listAllTextures[rand];
            listAllTextures[rand] = temp;
        }

        // Needs at least as many textures as symbols; each symbol gets the matching shuffled
        // texture and its name.
        for (int i = 0; i < listSymbols.Count; ++i)
        {
            listSymbols[i].transform.GetComponent<TouchSymbol>().strName = 
                listAllTextures[i].name;
            listSymbols[i].transform.GetComponent<Renderer>().
                material = listAllTextures[i];
        }

        for (int i = listSymbols.Count - 1; i > 0; --i)
        {
            int rand = Random.Range(0, i + 1);
            GameObject temp = listSymbols[i];
            listSymbols[i] = listSymbols[rand];
            listSymbols[rand] = temp;
        }

        // Seeds the stack slots that GenerateTiles overwrites by index, so listSymbols needs at
        // least iStackSize entries.
        for (int i = 0; i < iStackSize; ++i)
        {
            listTileStack.Add(listSymbols[i].transform.GetComponent<Renderer>().material);
        }

        goCurrTile.Clear();
        bIsGenerated = true;
        iCount = 0;
    }

    void LateUpdate()
    {
        if (IsClicked)
        {
            bIsGenerated = UpdateStack();

            IsClicked = false;
        }

        if (bIsGenerated)
        {
            GenerateTiles();
        }
    }

    bool UpdateStack()
    {
        // Crosses off, once per symbol, the first pool texture whose name appears in that symbol's
        // material name. Contains is used because Renderer.material returns an instance whose name
        // carries an added suffix. What stays are the textures no symbol shows.
        Material[] texList = listAllTextures.ToArray();
        foreach (GameObject go in listSymbols)
        {
            for (int i = 0; i < texList.Length; ++i)
            {
                if (texList[i] != null && go != null &&
                    go.transform.GetComponent<Renderer>().material.name.Contains(
                        texList[i].name))
                {
                    texList[i] = null;
                    break;
                }
            }
        }

        List<Material> texStoreKeeper = new List<Material>();
        texStoreKeeper.AddRange(texList);
        while (texStoreKeeper.Contains(null))
        {
            texStoreKeeper.Remove(null);
        }

        //now replace godamn tile clicked
        if (ClickedTile != null)
        {
            // The clicked symbol takes a random unused texture, and its strName follows the new
            // material name.
            ClickedTile.transform.GetComponent<Renderer>().
                material = texStoreKeeper[Random.Range(0, texStoreKeeper.Count)];
            ClickedTile.transform.GetComponent<TouchSymbol>().strName =
                        ClickedTile.transform.GetComponent<Renderer>().material.name;
        }

        // Destroyed tiles compare equal to null, so only tiles still in the scene remain; the
        // oldest of them becomes the bottom-most name.
        goCurrTile.RemoveAll(tile => tile == null);

        if (goCurrTile.Count > 0)
        {
            strBottomMostName = goCurrTile[0].name;
        }

        iCount = goCurrTile.Count;

        return (iCount == 0);
    }

    private void GenerateTiles()
    {
        // A full batch ends generation until a later click leaves no tiles.
        if (iCount >= iStackSize)
        {
            bIsGenerated = false;
            return;
        }

        // timer starts at maxTimer, so the first tile appears at once and later ones about
        // maxTimer seconds apart.
        if (timer >= maxTimer)
        {
            timer = 0.0f;

            GameObject go = Instantiate(goGenericObject, transform.position,
                goGenericObject.transform.rotation) as GameObject;

            //set random symbol.

            GameObject[] goTemp = listSymbols.ToArray();

            // Crosses off symbols already shown by live tiles, so the new tile draws from the
            // rest; with no live tiles any symbol may be drawn.
            if (goCurrTile.Count > 0)
            {
                foreach (GameObject goCopy in goCurrTile)
                {
                    for (int i = 0; i < goTemp.Length; ++i)
                    {
                        if (goTemp[i] != null && goCopy != null &&
                            goCopy.transform.GetChild(0).transform.
                                GetComponent<Renderer>().material.name.Contains(
                            goTemp[i].transform.GetComponent<Renderer>().material.name))
                        {
                            goTemp[i] = null;
                            break;
                        }
                    }
                }

                List<GameObject> goStoreKeeper = new List<GameObject>();
                goStoreKeeper.AddRange(goTemp);
                while (goStoreKeeper.Contains(null))
                {
                    goStoreKeeper.Remove(null);
                }

                listTileStack[iCount] = goStoreKeeper[
                    Random.Range(0, goStoreKeeper.Count)].
                        transform.GetComponent<Renderer>().material;
            }
            else
            {
                listTileStack[iCount] = listSymbols[
                    Random.Range(0, listSymbols.Count)].
                        transform.GetComponent<Renderer>().material;
            }

            go.transform.GetChild(0).transform.
                GetComponent<Renderer>().material = listTileStack[iCount];
            go.name = listTileStack[iCount].name;
            goCurrTile.Add(go);

            // Only the very first tile of this manager sets the bottom-most name here; every later
            // spawn sets a -8 time bonus.
            if (!firstPass)
            {
                firstPass = true;
                strBottomMostName = go.name;
            }
            else
            {
                GameTime.TimeBonus = -8;
            }
            ++iCount;
        }
        else
        {
            timer += Time.deltaTime;
        }
    }
}
