/*
 * Holds menu button handlers that pick a game category or open a game scene by build index. Each
 * scene button hides the banner and shows an interstitial, or the Unity Ads fallback, then loads
 * its scene. The ad call comes first so it starts before the scene changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameLoader : MonoBehaviour
{
    public  void    Select_Category( int  Choice )
    {
        // Any positive choice selects Characters; zero or a negative value selects Numbers.
        if( Choice > 0 )
        {
            PlayerManager.GameType  =   PlayerManager.Types.Characters;
        }
        else
        {
        
            PlayerManager.GameType  =   PlayerManager.Types.Numbers;
        }
    }


    public  void    Cone_Game_English()
	{
		AdBanner.current.HideBanner();
		AdBanner.current.ShowInterstital();
		// Build indexes 1 to 10 are fixed, one per button, so reordering scenes in the build
		// settings changes which scene each button opens.
		SceneManager.LoadScene( 1 );
	}

	public  void    Cone_Game_Arabic()
	{
		AdBanner.current.HideBanner();
		AdBanner.current.ShowInterstital();
		SceneManager.LoadScene( 2 );
	}

    public  void    Button_Eng_Alpha()
	{
		AdBanner.current.HideBanner();
		AdBanner.current.ShowInterstital();
		SceneManager.LoadScene( 3 );
	}

    public  void    Button_Eng_Numbers()
	{
		AdBanner.current.HideBanner();
		AdBanner.current.ShowInterstital();
		SceneManager.LoadScene( 4 );
	}

    public  void    Button_Arabic_Alpha()
	{
		AdBanner.current.HideBanner();
		AdBanner.current.ShowInterstital();
		SceneManager.LoadScene( 5 );
	}

    public  void    Button_Arabic_Numbers()
	{
		AdBanner.current.HideBanner();
		AdBanner.current.ShowInterstital();
		SceneManager.LoadScene( 6 );
	}

    public  void    Puzzle_Arabic_Alpha()
	{
		AdBanner.current.HideBanner();
		AdBanner.current.ShowInterstital();
		SceneManager.LoadScene( 7 );
	}

    public  void    Puzzle_Arabic_Numbers()
	{
		AdBanner.current.HideBanner();
		AdBanner.current.ShowInterstital();
		SceneManager.LoadScene( 8 );
	}

    public  void    Puzzle_Eng_Alpha()
	{
		AdBanner.current.HideBanner();
		AdBanner.current.ShowInterstital();
		SceneManager.LoadScene( 9 );
	}

    public  void    Puzzle_Eng_Numbers()
	{
		AdBanner.current.HideBanner();
		AdBanner.current.ShowInterstital();
		SceneManager.LoadScene( 10 );
	}
}
