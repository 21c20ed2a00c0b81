/*
 * Drives one falling answer option. It sinks and spins until Found is set, then shows its ice and
 * makes its collider a trigger. Hitting an object tagged Finish sets IsOver on the scene's
 * PlayerManager. Setup shows TextSprite and clears Found, while CopyFrom and CopyTo move the
 * sprite and clip between options.
 */
using UnityEngine;

public class OptionManager : MonoBehaviour
{
    public  GameObject  Ice;

    public  AudioClip   Clip;

    public  Sprite      TextSprite;

    public  float       NormalSpeed;
    public  float       TimeSinceAnnounced;

    public  bool        isRequired;
    public  bool        Announced;
    public  bool        Found;

    [SerializeField]  
    private Collider2D  ThisCollider;
    [SerializeField]   private float  RotationSpeed;


    private PlayerManager   PM;

    void Start()
    {
        PM  =   FindObjectOfType<PlayerManager>();
    }

    public  void    Setup()
    {
        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite     =   TextSprite;
        Ice.SetActive(false);
        Found   =   false;
    }

    void    OnCollisionEnter2D( Collision2D col )
    {
        if( col.collider.CompareTag( "Finish" ) )
            PM.IsOver   =   true;
    }

    public  void    CopyFrom( OptionManager OM )
    {
        TextSprite  =   OM.TextSprite;
        Clip        =   OM.Clip;
    }

    public  void    CopyTo( OptionManager OM )
    {
        OM.TextSprite   =   TextSprite;
        OM.Clip         =   Clip;
    }

    void    Movement()
    {
        if( !Found )
        {
            transform.position  +=  Vector3.down * NormalSpeed * Time.deltaTime;
        }
    }

    void    Rotation()
    {
        if( !Found )
        {
            transform.Rotate( 0f , 0f , RotationSpeed * Time.deltaTime );
        }
        else
            transform.localRotation     =   Quaternion.identity;

        if( transform.childCount > 0 )
        {
            if( !Found )
            {
                // The child turns the opposite way at the same rate, so its world angle stays
                // fixed. With RotationSpeed 90, after one second the parent is at 90 and the child
                // at -90 locally, a net of 0.
                transform.GetChild(0).Rotate( 0f , 0f , -RotationSpeed * Time.deltaTime );
            }
            else
                transform.GetChild(0).localRotation     =   Quaternion.identity;
        }

    }

    void    Update()
    {
        if( !PM.IsOver && !PM.Won )
            Movement();

        Rotation();

        if( Ice )
        {
            Ice.gameObject.SetActive( Found );
            // As a trigger, a found option no longer collides, so it cannot set IsOver.
            ThisCollider.isTrigger  =   Found;
        }
    }
}
