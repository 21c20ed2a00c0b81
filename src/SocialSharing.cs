using UnityEngine;

public static class SocialSharing
{
	// This app's page on Google Play, where it is rated.
	public	static	void	GoogleRateUs()
	{
		Application.OpenURL( "market://details?id=" + Application.identifier );
	}

	// Facebook's share page, sharing this app's Google Play address.
	public	static	void	Like()
	{
		Application.OpenURL( "https://www.facebook.com/sharer/sharer.php?u=" + System.Uri.EscapeDataString( "https://play.google.com/store/apps/details?id=" + Application.identifier ) );
	}
}
