using UnityEngine;

/// <summary>
/// Counts the pieces attached; once every DragItemController piece is attached, the scene's
/// Celebration2 starts.
/// </summary>
public class Puzzle : MonoBehaviour
{
    private int     attached;

    public  void    PieceAttached()
    {
        attached++;

        if( attached == FindObjectsOfType<DragItemController>().Length )
        {
            FindObjectOfType<Celebration2>().Celebrate();
        }
    }
}
