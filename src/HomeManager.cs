/*
 * Runs the home scene. The first visit creates the persistent music and ad objects, and every
 * visit restores the music volume, prepares an interstitial and shows the banner. The static
 * MusicIsOn flag decides which of these paths Start takes. Buttons open game scenes, open rating
 * or sharing, or quit, and the language panel stores the choice in PlayerPrefs under Lan.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeManager : MonoBehaviour
{
    public  int         GameSceneNumber;
	public  GameObject  CreditObj;
	public	GameObject	SettingObj;
	public  GameObject  MusicPrefab;
	public	GameObject	Adsprefab;

    /// <summary>
    /// Because it is static, it stays true after returning home, so music and ads are created only
    /// once per run.
    /// </summary>
    private static bool MusicIsOn;
    
	// Use this for initialization
    void Start()
    {
        if( !MusicIsOn )
        {
            MusicIsOn       =   true;

            GameObject  mMusic  =   Instantiate( MusicPrefab );

            PlayerManager.MusicSource   =   mMusic.GetComponent<AudioSource>();

            PlayerManager.MusicSource.Play();


            mMusic.name     =   "Music";
            DontDestroyOnLoad( mMusic );


            // Must run before the AdBanner calls at the end of Start, which rely on the instance
            // its Awake registers.
            Instantiate( Adsprefab );


            mLanguage.SetActive(true);
        }
        else
        {
			if( PlayerPrefs.GetInt( "Lan" , 0 ) == 0 )
			{
            	mEnglishSelect.SetActive(true);
			}
			else
			{
				mEnglishSelect.SetActive(false);
			}
        }

        PlayerManager.MusicSource.volume    =   0.5f;
		// AudioSource.Play restarts the clip, so the music starts again on each home visit.
		PlayerManager.MusicSource.Play();

		AdBanner.current.CreateInterstitial();
		AdBanner.current.ShowBanner();

    }

    public void  Play()
    {
		AdBanner.current.HideBanner();
		AdBanner.current.ShowInterstital();
        SceneManager.LoadScene( GameSceneNumber );
    }


	public void	Play2()
	{
		AdBanner.current.HideBanner();
		AdBanner.current.ShowInterstital();
		SceneManager.LoadScene( "NewGame" );
	}

	public void NewGame()
	{
		AdBanner.current.HideBanner();
		SceneManager.LoadScene( "NewGame2" );
	}

	public void NewGame3()
	{
		AdBanner.current.HideBanner();
		SceneManager.LoadScene( "NewGame3" );
	}

	public void SetCatergory( int Choice )
	{
		if( Choice > 0 )
		{
			PlayerManager.GameType	=	PlayerManager.Types.Characters;
		}
		else
		{

			PlayerManager.GameType	=	PlayerManager.Types.Numbers;
		}
	}


	public  void    Rate()
	{
		SocialSharing.GoogleRateUs();
	}

	public  void    Like()
	{
		SocialSharing.Like();
	}

    public  void    Exit()
    {
        Application.Quit();
    }

	void    Update()
	{
		// Escape closes the credits panel first, then the settings panel, and quits only when
		// neither is open.
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			if( CreditObj.activeInHierarchy )
				CreditObj.SetActive( false );
			else if( SettingObj.activeInHierarchy )
				SettingObj.SetActive( false );
			else
				Application.Quit();
		}
	}


	public  GameObject	mLanguage;
	public	GameObject	mEnglishSelect;

	public	void	LanguageSelection()
	{
		mEnglishSelect.SetActive( false );
		mLanguage.SetActive( true );
	}

    public void Button_Language_Close()
    {
        mLanguage.SetActive(false);
		if( PlayerPrefs.GetInt( "Lan" , 0 ) == 0 )
		{
        	mEnglishSelect.SetActive(true);
		}
		else
		{
			mEnglishSelect.SetActive(false);
		}
    }

    public void Select_Language(int index)
    {
        // Saved at once, so the choice persists and Button_Language_Close reads it immediately.
        PlayerPrefs.SetInt("Lan", index);
        PlayerPrefs.Save();

        Button_Language_Close();
    }
}
