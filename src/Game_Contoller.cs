/*
 * Lowers the persistent music in a game scene, returns to the home scene, and plays clips by index
 * on its own AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game_Contoller : MonoBehaviour
{
    public  List<AudioClip>     mClips;

    // Start is called before the first frame update
    void Start()
    {
        // The Music object is the one HomeManager creates; the home scene sets its volume back to
        // 0.5.
        GameObject.Find("Music").GetComponent<AudioSource>().volume = 0.1f;

    }

    public  void    Home()
    {
		AdBanner.current.ShowBanner();
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        yield return new WaitForSeconds(0.25f);
        SceneManager.LoadScene(0);
    }

    public  void    Play( int   index )
    {
        if (GetComponent<AudioSource>().isPlaying)
            GetComponent<AudioSource>().Stop();

        // The index must lie within mClips; the playing clip is stopped first, so two clips never
        // overlap.
        GetComponent<AudioSource>().clip = mClips[index];
        GetComponent<AudioSource>().Play();
    }
}
