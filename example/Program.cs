// The start: does Unity's part as the host. It loads the home scene (build index 0), runs frames and
// presses keys, and plays one short session, printing what a player would see or hear at each step.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The store pages that SocialSharing opens are built from this identifier.
Application.identifier = "com.example.letters";
// Subscribe before the first load: Scenes.Build runs only from sceneLoaded, and until it does,
// Scenes.Home, Loader and Game are null.
SceneManager.sceneLoaded += Scenes.Build;

Step("First start: the home scene loads");
SceneManager.LoadScene(0);
// Host.Frame runs Start once for each new behaviour, then Update, then the coroutines that are
// due. Two frames let the home scene settle before it is read.
Frames(2);
// Find skips inactive objects, so this is not the Music under the inactive Prefabs holder but an
// active one present by now.
var music = GameObject.Find("Music").GetComponent<AudioSource>();
Show($"music '{music.clip.name}' playing: {music.isPlaying}, volume {music.volume}");
Show($"language panel open: {Scenes.Home.mLanguage.activeSelf}");

Step("Language: Arabic (1)");
Scenes.Home.Select_Language(1);
Show($"language panel open: {Scenes.Home.mLanguage.activeSelf}, English selection shown: {Scenes.Home.mEnglishSelect.activeSelf}, saved Lan = {PlayerPrefs.GetInt("Lan", 0)}");

Step("Category: letters (1)");
Scenes.Loader.Select_Category(1);
Show($"game type: {PlayerManager.GameType}");

Step("Open a game: the English cone game button");
Scenes.Loader.Cone_Game_English();
Frames(1);
Show($"scene {SceneManager.GetActiveScene().buildIndex} is open; music volume {music.volume}");

Step("In the game: clip 2, then Home");
Scenes.Game.Play(2);
Show($"clip '{Scenes.Game.GetComponent<AudioSource>().clip.name}' playing: {Scenes.Game.GetComponent<AudioSource>().isPlaying}");
Scenes.Game.Home();
Frames(4);
Show($"scene {SceneManager.GetActiveScene().buildIndex} is open; music volume {music.volume}; English selection shown: {Scenes.Home.mEnglishSelect.activeSelf}");

Step("Back key, with credits and settings open");
Scenes.Home.CreditObj.SetActive(true);
Scenes.Home.SettingObj.SetActive(true);
for (int i = 0; i < 3; i++)
{
    // Host.Frame resets keyDown to None after every frame, so each press is set again for exactly
    // one frame.
    Input.keyDown = KeyCode.Escape;
    Frames(1);
    Show($"Escape: credits open: {Scenes.Home.CreditObj.activeSelf}, settings open: {Scenes.Home.SettingObj.activeSelf}");
}

static void Frames(int count)
{
    for (int i = 0; i < count; i++) Host.Frame(0.1f);
}

static void Step(string title) => Console.WriteLine("\n== " + title);
static void Show(string line) => Console.WriteLine("   " + line);
