/*
 * Animates the children of Parent so they fall and spin while play is set, and can restore the
 * group. Start records Parent's pose; Update calls Celebrate every frame while play is on; Reset
 * hides Parent and puts it back.
 */
using UnityEngine;

public class Celebration2 : MonoBehaviour
{
    [SerializeField] private float  Speed;
    [SerializeField] private float  Rot;
    [SerializeField] private float  Limit;
    [SerializeField] private Transform  Parent;

    public bool  play;

    private Vector3 mPos;
    private Vector3 mRot;

    public void Start()
    {
        mPos    =   Parent.transform.position;
        mRot    =   Parent.transform.eulerAngles;
    }

    public void Reset()
    {
        Parent.gameObject.SetActive( false );
        play    =   false;

        Parent.transform.position       =   mPos;
        Parent.transform.eulerAngles    =   mRot;
    }

    public void Celebrate()
    {
        play    =   true;
        Parent.gameObject.SetActive( true );

        foreach( Transform item in Parent )
        {
            // A child below Limit wraps back to local y 15 with z 0; the others fall at Speed per
            // second, so Speed 6 at 60 fps moves about 0.1 per frame.
            if( item.localPosition.y < Limit )
            {
                item.localPosition  =   new Vector3( item.localPosition.x , 15f , 0f );
            }
            else
            {
                item.localPosition  +=    Vector3.down * Speed * Time.deltaTime;
            }

            item.Rotate( 0f , 0f , Rot * Time.deltaTime );
        }
    }

    void    Update()
    {
        if( play )
        {
            Celebrate();
        }
    }
}
