/*
 * A click stores strName in the static TileName that tiles and combo panels match against, sets a
 * +4 time bonus, and records this object as GameManager.ClickedTile.
 */
using UnityEngine;

public class TouchSymbol : MonoBehaviour
{
    public string strName = "DEFAULT";
    private static string tileName = "INVALID";
    public static string TileName
    {
        get { return tileName; }
    }

    public static void ResetGlobal()
    {
        tileName = "DEFAULT";
    }

    void OnMouseDown()
    {
        tileName = strName;
        Debug.Log("Clicked " + tileName);
        GameTime.TimeBonus = 4;
        GameManager.ClickedTile = gameObject;
    }
}
