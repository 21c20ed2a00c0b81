/*
 * Runs the app's scripts under xUnit through the host's scene building and frame loop, one test
 * per job. The constructor makes a clean slate, then each test loads scenes, calls public methods,
 * sends messages and runs Host.Frame. It checks object state, PlayerPrefs and the lines the
 * scripts printed to a captured console. Private inspector fields are set and read by reflection.
 * Timing rests on Frame's order: Start on a behaviour's first frame, then Update, then coroutines
 * whose wait has passed.
 */
using System;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test a job of shared/JOBS.md, through the scripts as the host (example/Scenes) joins them.
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test has its own buffer and Count sees
    /// only what that test printed.
    /// </summary>
    readonly StringWriter console = new StringWriter();

    /// <summary>
    /// Static so the handler is added once. In the instance constructor it would be added once more
    /// per test, and each load would build its scene that many times.
    /// </summary>
    static JobTests() => SceneManager.sceneLoaded += Scenes.Build;

    public JobTests()
    {
        // A new run of the app: no objects, the home scene not yet visited, nothing saved.
        Host.Clear();
        // MusicIsOn is static and outlives each test, so it is set back to false here to give a
        // first-start state.
        typeof(HomeManager).GetField("MusicIsOn", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        // DeleteAll empties the values in memory. The file is read only when PlayerPrefs is first
        // used, so its old contents do not come back.
        PlayerPrefs.DeleteAll();
        Console.SetOut(console);
    }

    static void Frames(int count, float seconds = 0.1f)
    {
        for (int i = 0; i < count; i++) Host.Frame(seconds);
    }

    static HomeManager StartHome()
    {
        SceneManager.LoadScene(0);
        Frames(2);
        return Scenes.Home;
    }

    // An inspector field that the script keeps private.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

    /// <summary>
    /// Splitting on the text gives one more piece than there are occurrences: "a x b x" split on
    /// "x" gives three pieces, so the count is two.
    /// </summary>
    int Count(string printed) => console.ToString().Split(printed).Length - 1;

    [Fact]
    public void FirstStartPlaysMusicSetsUpAdsAndOpensLanguagePanel()
    {
        var home = StartHome();
        var music = GameObject.Find("Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal(0.5f, music.volume);
        Assert.True(AdBanner.current.is_BannerAdded);
        Assert.Equal(1, Count("HandleInterstitialLoaded"));
        Assert.Equal(1, Count("banner banner-unit shown"));
        Assert.True(home.mLanguage.activeSelf);

        SceneManager.LoadScene(1);
        // Load destroys every object not kept on load, so getting the same AudioSource after scene
        // 1 shows the music was kept. Assert.True on an Object uses its bool conversion, which is
        // false once the object is destroyed.
        Assert.Same(music, GameObject.Find("Music").GetComponent<AudioSource>());
        Assert.True(AdBanner.current);
    }

    [Fact]
    public void LanguageIsSavedAndDecidesTheEnglishPanelOnLaterVisits()
    {
        StartHome().Select_Language(1);
        // Reading the file shows that Save ran, since SetInt alone only changes the values in
        // memory.
        Assert.Contains("Lan=1", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt")));
        Assert.False(Scenes.Home.mLanguage.activeSelf);
        // StartHome reloads scene 0 with new objects, so this checks the saved language on a later
        // visit: 1 hides the English selection, and 0 below shows it.
        Assert.False(StartHome().mEnglishSelect.activeSelf);

        Scenes.Home.Select_Language(0);
        Assert.True(StartHome().mEnglishSelect.activeSelf);
        Scenes.Home.LanguageSelection();
        Assert.True(Scenes.Home.mLanguage.activeSelf);
        Assert.False(Scenes.Home.mEnglishSelect.activeSelf);
    }

    [Fact]
    public void CategoryPositiveIsCharactersElseNumbers()
    {
        StartHome().SetCatergory(2);
        Assert.Equal(PlayerManager.Types.Characters, PlayerManager.GameType);
        Scenes.Home.SetCatergory(0);
        Assert.Equal(PlayerManager.Types.Numbers, PlayerManager.GameType);
        Scenes.Loader.Select_Category(1);
        Assert.Equal(PlayerManager.Types.Characters, PlayerManager.GameType);
        Scenes.Loader.Select_Category(-1);
        Assert.Equal(PlayerManager.Types.Numbers, PlayerManager.GameType);
    }

    [Fact]
    public void OpeningAGameHidesTheBannerShowsAnInterstitialAndLoadsTheScene()
    {
        StartHome();
        Scenes.Loader.Puzzle_Eng_Numbers();
        Assert.Equal(1, Count("banner hidden"));
        Assert.Equal(1, Count("HandleInterstitialOpened"));
        // Scenes.Build builds the game scene for any index but 0. Index 10 and the named scenes,
        // whose index is -1, get the same objects.
        Assert.Equal(10, SceneManager.GetActiveScene().buildIndex);

        StartHome().Play2();
        Assert.Equal("NewGame", SceneManager.GetActiveScene().name);
        StartHome().NewGame3();
        Assert.Equal("NewGame3", SceneManager.GetActiveScene().name);
        // Ad.Open shows an interstitial only while it is loaded, and showing unloads it, so three
        // game openings give two opened events.
        Assert.Equal(2, Count("HandleInterstitialOpened"));
    }

    [Fact]
    public void RateAndLikeOpenTheStorePages()
    {
        Application.identifier = "com.test.letters";
        StartHome().Rate();
        Scenes.Home.Like();
        // EscapeDataString turns ":" into %3A, "/" into %2F, "?" into %3F and "=" into %3D in the
        // Play address that Like shares.
        Assert.Equal(1, Count("OpenURL market://details?id=com.test.letters"));
        Assert.Equal(1, Count("sharer.php?u=https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3Dcom.test.letters"));
    }

    [Fact]
    public void EscapeClosesCreditsThenSettingsThenQuits()
    {
        var home = StartHome();
        home.CreditObj.SetActive(true);
        home.SettingObj.SetActive(true);
        Input.keyDown = KeyCode.Escape;
        // Two frames but one press: Host.Frame clears keyDown after the first frame, so only the
        // credits close.
        Frames(2);
        Assert.False(home.CreditObj.activeSelf);
        Assert.True(home.SettingObj.activeSelf);

        Input.keyDown = KeyCode.Escape;
        Frames(1);
        Assert.False(home.SettingObj.activeSelf);
        Assert.Equal(0, Count("Quit"));
        Input.keyDown = KeyCode.Escape;
        Frames(1);
        Assert.Equal(1, Count("Quit"));
        home.Exit();
        Assert.Equal(2, Count("Quit"));
    }

    [Fact]
    public void InAGameMusicDropsClipsReplaceEachOtherAndHomeReturns()
    {
        StartHome().Play();
        Frames(1);
        Assert.Equal(0.1f, PlayerManager.MusicSource.volume);

        var source = Scenes.Game.GetComponent<AudioSource>();
        Scenes.Game.Play(1);
        Scenes.Game.Play(2);
        Assert.Same(Scenes.Game.mClips[2], source.clip);
        Assert.True(source.isPlaying);

        Scenes.Game.Home();
        Assert.Equal(2, Count("banner banner-unit shown"));
        Frames(2);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Frames(2);
        // Home shows the banner at once, but it loads scene 0 only after more than two and at most
        // four 0.1-second frames.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0.5f, PlayerManager.MusicSource.volume);
    }

    /// <summary>
    /// Builds an item as its inspector would. The Text child is child 0, which the tests read for
    /// its angle, and Ice is a separate object that is shown when the item is found.
    /// </summary>
    static OptionManager Item(string name)
    {
        var option = Scenes.Make(name).AddComponent<OptionManager>();
        Scenes.Make("Text", option.gameObject).AddComponent<SpriteRenderer>();
        option.Ice = Scenes.Make("Ice");
        option.NormalSpeed = 2;
        Set(option, "ThisCollider", option.gameObject.AddComponent<BoxCollider2D>());
        Set(option, "RotationSpeed", 90f);
        return option;
    }

    [Fact]
    public void ItemsFallAndSpinUntilFoundWhichStraightensShowsIceAndTriggers()
    {
        Scenes.Make("Player").AddComponent<PlayerManager>();
        var item = Item("Item");
        Frames(2, 0.5f);
        // Two half-second frames at speed 2 and 90 degrees a second give y = -2 (2 × 0.5 × 2) and
        // z = 90 (90 × 0.5 × 2), while the text child stays upright.
        Assert.Equal(-2f, item.transform.position.y, 3);
        Assert.Equal(90f, item.transform.eulerAngles.z, 3);
        Assert.Equal(0f, item.transform.GetChild(0).eulerAngles.z, 3);
        Assert.False(item.Ice.activeSelf);

        item.Found = true;
        Frames(1, 0.5f);
        Assert.Equal(-2f, item.transform.position.y, 3);
        Assert.Equal(0f, item.transform.eulerAngles.z);
        Assert.Equal(0f, item.transform.GetChild(0).localRotation.eulerAngles.z);
        Assert.True(item.Ice.activeSelf);
        Assert.True(item.GetComponent<BoxCollider2D>().isTrigger);

        item.TextSprite = new Sprite();
        item.Setup();
        Assert.Same(item.TextSprite, item.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Assert.False(item.Found);
        var other = Item("Other");
        other.CopyFrom(item);
        Assert.Same(item.TextSprite, other.TextSprite);
    }

    [Fact]
    public void ReachingFinishEndsTheRoundForEveryItem()
    {
        var pm = Scenes.Make("Player").AddComponent<PlayerManager>();
        var first = Item("First");
        var second = Item("Second");
        var floor = Scenes.Make("Floor");
        floor.tag = "Finish";
        Frames(1, 0.5f);

        first.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = second.GetComponent<BoxCollider2D>() });
        Assert.False(pm.IsOver);
        // Hitting another item leaves the round running; only the object tagged Finish ends it.
        first.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = floor.AddComponent<BoxCollider2D>() });
        Frames(1, 0.5f);
        // The second item fell for one half-second frame only (-1) but turned in both (45 degrees
        // each), so the end of the round stops falling, not spinning.
        Assert.Equal(-1f, second.transform.position.y, 3);
        Assert.Equal(90f, second.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void CreamSwitchesItsColliderOffAtTheFirstCollision()
    {
        var cream = Scenes.Make("Cream");
        var box = cream.AddComponent<BoxCollider2D>();
        cream.AddComponent<CreamManager>();
        Frames(1);
        cream.SendMessage("OnCollisionEnter2D", new Collision2D());
        // No frame runs after the message, so the collider is switched off inside
        // OnCollisionEnter2D itself.
        Assert.False(box.enabled);
    }

    /// <summary>
    /// The position is set before the behaviour is added, because AddComponent on an active object
    /// runs Awake and OnEnable at once.
    /// </summary>
    static DragItemController Piece(string name, float x)
    {
        var piece = Scenes.Make(name);
        piece.transform.position = new Vector3(x, 0, 0);
        piece.AddComponent<SpriteRenderer>();
        return piece.AddComponent<DragItemController>();
    }

    static void Drag(DragItemController piece, Vector3 to, string over)
    {
        var slot = Scenes.Make(over);
        slot.transform.position = new Vector3(7, 7, 0);
        piece.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(3, piece.GetComponent<SpriteRenderer>().sortingOrder);
        piece.gameObject.SendMessage("OnTriggerEnter", slot.AddComponent<Collider>());
        Input.mousePosition = to;
        Frames(1);
        // Camera.ScreenToWorldPoint returns its input, so the piece follows the mouse exactly,
        // with z set to 0.
        Assert.Equal(new Vector3(to.x, to.y, 0), piece.transform.position);
        piece.gameObject.SendMessage("OnMouseUp");
    }

    [Fact]
    public void PieceGoesBackAwayFromItsSlotAndLocksOnIt()
    {
        Scenes.Make("Camera").AddComponent<Camera>();
        Scenes.Make("Puzzle").AddComponent<Puzzle>();
        var piece = Piece("A", 1);
        Piece("B", 5);

        Drag(piece, new Vector3(4, 5, 9), "B");
        // Over another piece's slot, the piece goes back to its start at order 2. Over the slot
        // with its own name, it locks at (7, 7, 0) and is no longer lifted or moved.
        Assert.Equal(new Vector3(1, 0, 0), piece.transform.position);
        Assert.Equal(2, piece.GetComponent<SpriteRenderer>().sortingOrder);

        Drag(piece, new Vector3(6, 6, 0), "A");
        Assert.Equal(new Vector3(7, 7, 0), piece.transform.position);
        piece.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(2, piece.GetComponent<SpriteRenderer>().sortingOrder);
        Input.mousePosition = new Vector3(3, 3, 0);
        Frames(1);
        Assert.Equal(new Vector3(7, 7, 0), piece.transform.position);
    }

    [Fact]
    public void LastPieceStartsTheCelebrationUntilReset()
    {
        Scenes.Make("Camera").AddComponent<Camera>();
        Scenes.Make("Puzzle").AddComponent<Puzzle>();
        var parent = Scenes.Make("Confetti", null, false);
        parent.transform.position = new Vector3(0, 1, 0);
        var bit = Scenes.Make("Bit", parent).transform;
        bit.localPosition = new Vector3(2, 0, 0);
        var celebration = Scenes.Make("Celebration").AddComponent<Celebration2>();
        Set(celebration, "Parent", parent.transform);
        Set(celebration, "Speed", 10f);
        Set(celebration, "Rot", 30f);
        Set(celebration, "Limit", -3f);
        var pieces = new[] { Piece("A", 0), Piece("B", 1) };
        Frames(1);

        Drag(pieces[0], default, "A");
        // Puzzle starts the celebration once its attach count equals the number of active
        // DragItemController pieces, two here, so one attached piece is not enough.
        Assert.False(celebration.play);
        Drag(pieces[1], default, "B");
        Assert.True(parent.activeSelf);

        parent.transform.Rotate(0, 0, 5);
        Frames(1);
        Assert.Equal(-2f, bit.localPosition.y, 3);
        Assert.Equal(6f, bit.localRotation.eulerAngles.z, 3);
        Frames(2, 0.2f);
        Assert.Equal(new Vector3(2, 15, 0), bit.localPosition);

        // Reset hides the holder and puts back its start position and its angle, which undoes the
        // 5-degree turn, while the bit keeps its last local position.
        celebration.Reset();
        Frames(1);
        Assert.False(parent.activeSelf);
        Assert.Equal(new Vector3(0, 1, 0), parent.transform.position);
        Assert.Equal(0f, parent.transform.eulerAngles.z);
        Assert.Equal(15f, bit.localPosition.y);
    }

    [Fact]
    public void ToastShowsItsMessageFadesOutAndHides()
    {
        Toast Make(bool active)
        {
            var made = Scenes.Make("Toast", null, active).AddComponent<Toast>();
            made.ToastImage = made.gameObject.AddComponent<Image>();
            made.ToastText = made.gameObject.AddComponent<Text>();
            return made;
        }

        var toast = Make(true);
        Frames(1);
        // A toast enabled without StartToasting hides itself in its first frame.
        Assert.False(toast.gameObject.activeSelf);

        toast.Message = "Well done";
        toast.StartToasting = true;
        toast.gameObject.SetActive(true);
        Assert.Equal("Well done", toast.ToastText.text);
        Frames(10);
        // At 0.1 s a frame, after 1 s the image is still fully shown. After 2.5 s the text is part
        // faded, and by 2.8 s the toast has hidden.
        Assert.Equal(1f, toast.ToastImage.alpha, 3);
        Frames(15);
        Assert.True(toast.Toasting);
        Assert.InRange(toast.ToastText.alpha, 0.01f, 0.99f);
        Frames(3);
        Assert.False(toast.gameObject.activeSelf);
        Assert.False(toast.Toasting);

        // A toast that waits hidden shows at its very first enable as well.
        var first = Make(false);
        first.StartToasting = true;
        first.gameObject.SetActive(true);
        Frames(2);
        Assert.True(first.gameObject.activeSelf && first.Toasting);
    }

    static RectTransform Element(RectTransform parent)
    {
        // A RectTransform among the types takes the Transform's place, so GetComponent finds it as
        // the element's transform.
        var element = new GameObject("Element", typeof(RectTransform), typeof(UIComponent)).GetComponent<RectTransform>();
        element.SetParent(parent);
        element.anchorMin = element.anchorMax = new Vector2(0.5f, 0.5f);
        element.offsetMin = new Vector2(-100, -50);
        element.offsetMax = new Vector2(100, 50);
        return element;
    }

    [Fact]
    public void AnchoringPutsAnchorsOnCornersOfActiveElementsThatAskForIt()
    {
        var canvas = new GameObject("Canvas", typeof(RectTransform)).GetComponent<RectTransform>();
        canvas.offsetMax = new Vector2(800, 600);
        var panel = Element(canvas);
        var others = new[] { Element(canvas), Element(canvas) };
        others[0].GetComponent<UIComponent>().AnchorToCorners = false;
        others[1].gameObject.SetActive(false);

        Scenes.Make("UI").AddComponent<UIManager>().AnchorUIToCorners();
        // The canvas rect is (0, 0, 800, 600), and the element's is x = 0.5 × 800 − 100 = 300, y =
        // 300 − 50 = 250, 200 by 100. Its corners become anchors as fractions of the canvas, 300 /
        // 800 = 0.375 and 250 / 600, and its offsets become zero.
        Assert.Equal(new Vector2(0.375f, 0.5f - 50f / 600), panel.anchorMin);
        Assert.Equal(Vector2.zero, panel.offsetMax);
        Assert.Equal(300f, panel.rect.x, 3);
        Assert.Equal(100f, panel.rect.height, 3);
        foreach (var other in others) Assert.Equal(new Vector2(-100, -50), other.offsetMin);

        canvas.offsetMax = new Vector2(1600, 1200);
        // Anchored to its corners, the width scales with the canvas: (0.625 − 0.375) × 1600 = 400.
        Assert.Equal(400f, panel.rect.width, 3);
    }

    [Fact]
    public void EveryAdEventReachesItsHandler()
    {
        StartHome();
        var ads = AdBanner.current;
        ads.HideBanner();
        ads.bannerView.Click();
        var interstitial = (InterstitialAd)typeof(AdBanner).GetField("interstitial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ads);
        ads.ShowInterstital();
        interstitial.Click();
        // With empty ids Ad.Load fails, so the failed-to-load handlers receive their events.
        ads.Interstitial_ID = ads.Banner_ID = "";
        ads.CreateInterstitial();
        ads.ShowInterstital();
        ads.RequestBanner();
        ads.ShowUnityAds();
        Assert.Equal(2, Count("[Unity Ads] video ad shown for game unity-game"));

        ads.ShowRewardBasedVideo();
        Assert.Equal(1, Count("Reward based video ad is not ready yet."));
        ads.RequestRewardBasedVideo();
        Assert.True(ads.VideoLoaded());
        ads.ShowRewardBasedVideo();
        // Showing runs Ad.Open: opening, started, a reward of 10 coins, then closed, after which
        // the video is no longer loaded.
        Assert.False(ads.VideoLoaded());
        ads.Video_Ad_ID = null;
        // A null id makes the load fail. Click then raises opening, leaving-application and closed
        // on the shared Instance.
        ads.RequestRewardBasedVideo();
        RewardBasedVideoAd.Instance.Click();

        foreach (string handled in new[] { "banner hidden", "interstitial interstitial-unit shown",
            "HandleAdLoaded", "HandleFailedToReceiveAd", "HandleAdOpened", "HandleAdClosed", "HandleAdLeftApplication",
            "HandleInterstitialLoaded", "HandleInterstitialFailedToLoad", "HandleInterstitialOpened", "HandleInterstitialClosed", "HandleInterstitialLeftApplication",
            "HandleRewardBasedVideoLoaded", "HandleRewardBasedVideoFailedToLoad", "HandleRewardBasedVideoOpened",
            "HandleRewardBasedVideoStarted", "HandleRewardBasedVideoRewarded event received for 10 coins",
            "HandleRewardBasedVideoClosed", "HandleRewardBasedVideoLeftApplication" })
            Assert.NotEqual(0, Count(handled));
    }
}
