/*
 * Caches its own box collider and the scene's PlayerManager, then turns the collider off at its
 * first 2D collision.
 */
using UnityEngine;

public class CreamManager : MonoBehaviour
{
	[SerializeField]	private PlayerManager   PM;
	[SerializeField]	private BoxCollider2D   BX;

	void    Start()
	{
		BX	=	GetComponent<BoxCollider2D>();

		PM	=	FindObjectOfType<PlayerManager>();
	}

	void    OnCollisionEnter2D()
	{
		print( "collided" );

		BX.enabled	=	false;
	}
}
