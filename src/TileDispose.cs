/*
 * Each frame, a tile whose name contains the last clicked symbol name destroys itself and flags
 * GameManager. It sets TimeBonus to -12 if it was the bottom-most tile, else to 8.
 */
using UnityEngine;

public class TileDispose : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (gameObject.name.Contains(TouchSymbol.TileName))
        {
            DestroyObject(gameObject);
            GameManager.IsClicked = true;

            if (GameManager.strBottomMostName == gameObject.name)
            {
                GameTime.TimeBonus = -12;
            }
            else
            {
                GameTime.TimeBonus = 8;
            }
        }
    }
}
