// The host's part of each scene: the objects that Unity's scene file would hold, with the fields the
// inspector sets. SceneManager.sceneLoaded calls Build; scenes themselves are not written.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    public static HomeManager Home;
    public static GameLoader Loader;
    public static Game_Contoller Game;

    public static void Build(Scene scene, LoadSceneMode mode)
    {
        if (scene.buildIndex == 0) BuildHome(); else BuildGame();
    }

    static void BuildHome()
    {
        // Prefabs are assets, not scene objects: they wait under an inactive holder until Instantiate copies them.
        var prefabs = Make("Prefabs", null, false);
        var music = Make("Music", prefabs).AddComponent<AudioSource>();
        music.clip = new AudioClip { name = "Home theme" };
        var ads = Make("Ads", prefabs).AddComponent<AdBanner>();
        ads.Banner_ID = "banner-unit";
        ads.Interstitial_ID = "interstitial-unit";
        ads.Video_Ad_ID = "video-unit";
        ads.UnityAdId = "unity-game";

        Make("Main Camera").AddComponent<Camera>();
        Loader = Make("GameLoader").AddComponent<GameLoader>();
        Home = Make("HomeManager").AddComponent<HomeManager>();
        Home.GameSceneNumber = 1;
        Home.MusicPrefab = music.gameObject;
        Home.Adsprefab = ads.gameObject;
        Home.mLanguage = Make("Language panel", null, false);
        Home.mEnglishSelect = Make("English selection", null, false);
        Home.CreditObj = Make("Credits", null, false);
        Home.SettingObj = Make("Settings", null, false);
    }

    static void BuildGame()
    {
        Make("Main Camera").AddComponent<Camera>();
        Game = Make("Game").AddComponent<Game_Contoller>();
        Game.gameObject.AddComponent<AudioSource>();
        Game.mClips = new List<AudioClip> { new AudioClip { name = "A" }, new AudioClip { name = "B" }, new AudioClip { name = "C" } };
    }

    public static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent?.transform);
        made.SetActive(active);
        return made;
    }
}
