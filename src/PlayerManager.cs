using UnityEngine;

/// <summary>
/// The game's shared state: the chosen category and the music source are static, and a game
/// scene's PlayerManager tells its items whether the round is over or won.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	public	enum	Types	{ Characters , Numbers }

	public	static	Types		GameType;
	public	static	AudioSource	MusicSource;

	public	bool	IsOver;
	public	bool	Won;
}
