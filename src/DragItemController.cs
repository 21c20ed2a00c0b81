/*
 * Lets a sprite piece be dragged with the mouse and dropped onto its matching slot. OnEnable
 * records the start position. Pressing starts a drag, and Update moves the piece to the cursor.
 * Releasing snaps the piece onto the slot with the same name, or sends it back to the start. A
 * snapped piece is marked solved, ignores further drags and tells the scene's Puzzle.
 */
using UnityEngine;
public class DragItemController : MonoBehaviour
{
    public GameObject mTarget;

    private bool    down;
    private bool    isSolve;

    private Vector3 startingPos;

    void OnEnable()
    {
        down            =   false;
        isSolve         =   false;

        startingPos     =   transform.position;
    }

    void    Update()
    {
        if( down )
        {
            Vector3 mousePos    =   Camera.main.ScreenToWorldPoint( Input.mousePosition );
            // Setting z to 0 keeps the piece on the 2D plane instead of at the camera's depth.
            Vector3 target      =   new Vector3( mousePos.x , mousePos.y , 0f );

            transform.position  =   target;
        }
    }

    void OnMouseDown()
    {
        if( !isSolve )
        {
            down                            =   true;
            GetComponent<SpriteRenderer>().sortingOrder  =   3;
        }
    }

    void OnMouseUp()
    {
        if( down && !isSolve )
        {
            if( mTarget == null )
            {
                down                =   false;
                transform.position  =   startingPos;
            }
            else
            {
                down                =   false;

                transform.position  =   mTarget.transform.position;

                isSolve             =   true;

                FindObjectOfType<Puzzle>().PieceAttached();
            }
        }

        GetComponent<SpriteRenderer>().sortingOrder  =   2;
    }

    public void OnTriggerEnter( Collider other )
    {
        // A slot counts as the target only when its GameObject name equals this piece's name.
        if( other.gameObject.name == gameObject.name ) { mTarget = other.gameObject; }
    }

    public void OnTriggerExit( Collider other )
    {
        if( other.gameObject.name == gameObject.name ) { mTarget = null; }
    }
}
