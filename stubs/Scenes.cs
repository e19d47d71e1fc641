// Stand-in for the four scenes that the editor would hold (Splash, MainMenu, Light, Dark), which
// are not written as scene files: each creates its objects and components in code, in the order
// the engine wakes them, and sets what the inspector would: every reference that the scripts
// read, blank placeholder sprites and clips, the tile prefab, and what each button's click calls.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Splash()
    {
        Add<SplashScreen>("SplashScreen").loadLevelName = _GLOBAL.levelMainMenu;
    }

    public static void MainMenu()
    {
        Menu();
    }

    public static void Light()
    {
        Game(Menu());
    }

    public static void Dark()
    {
        Game(Menu());
    }

    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static RectTransform Panel(string name, float y)
    {
        RectTransform panel = Add<RectTransform>(name);
        panel.anchoredPosition = new Vector2(0, y);
        return panel;
    }

    static Button Button(string name, System.Action onClick)
    {
        Button button = Add<Button>(name);
        button.onClick = onClick;
        return button;
    }

    static Sprite Blank(string name)
    {
        return new Sprite { name = name, size = new Vector3(1, 1, 0) };
    }

    // Two tracks of silence, a few seconds long.
    static AudioClip[] Clips(string name)
    {
        return new[] { new AudioClip { name = name + " 1", length = 5 }, new AudioClip { name = name + " 2", length = 5 } };
    }

    // What MainMenu, Light and Dark share, GameState first: the menu with its panels and buttons,
    // input, ads, the games service, music and sounds, the sound switch and automatic sign-in.
    static GameState Menu()
    {
        GameState state = Add<GameState>("GameState");
        MenuManager menu = state.menu = Add<MenuManager>("MenuManager");
        menu.gameState = state;
        menu.mainPanel = Panel("mainPanel", 1530);
        menu.optionsPanel = Panel("optionsPanel", 1530);
        menu.gameOverPanel = Panel("gameOverPanel", 1530);
        menu.CH_L_Button = Panel("CH_L_Button", 930);
        menu.CH_D_Button = Panel("CH_D_Button", -930);
        menu.menuButton = Button("menu", menu.MenuButton);
        menu.CH_L = Button("light", () => menu.LoadLevel(true));
        menu.CH_D = Button("dark", () => menu.LoadLevel(false));
        menu.CH_L.interactable = menu.CH_D.interactable = false;
        Button("new", menu.NewGame);
        Button("continue", menu.KeepGoing);
        Button("options", menu.Options);
        Button("again", menu.TryAgain);
        menu.menuImage = Add<Image>("menuImage");
        menu.CH_Highlight = Add<Image>("CH_Highlight");
        menu.CH_Text = Add<Image>("CH_Text");
        menu.CH_Highlight.color = menu.CH_Text.color = new Color(1, 1, 1, 0);
        menu.CH_Highlight.enabled = menu.CH_Text.enabled = false;
        menu.scoreImage = Add<Image>("scoreImage");
        menu.newBestImage = Add<Image>("newBestImage");
        menu.bestImage = Add<Image>("bestImage");
        menu.previousBestImage = Add<Image>("previousBestImage");
        menu.scoreText = Add<Text>("scoreText");
        menu.scoreTextGameOver = Add<Text>("scoreTextGameOver");
        menu.bestText = Add<Text>("bestText");
        menu.bestTextGameOver = Add<Text>("bestTextGameOver");
        menu._scoreText = Add<Text>("_scoreText");
        menu._bestText = Add<Text>("_bestText");

        state.input = Add<InputManager>("InputManager");
        state.input.swipeSens = 5;
        state.ads = Add<ADS>("ADS");
        state.ads.gameState = state;
        state.ads.adsEnabled = true;

        PlayerRate rate = state.playerRate = Add<PlayerRate>("PlayerRate");
        rate.gameState = state;
        Button("leaderboards", rate.ShowLeaderboards);
        Button("achievements", rate.ShowAchievements);
        Button("rate", rate.Rate);
        Button("signin", rate.Auth);

        AudioSoundManager audio = state.audioManager = Add<AudioSoundManager>("AudioSoundManager");
        audio.gameState = state;
        Add<AudioSource>("music").transform.parent = audio.transform;
        Add<AudioSource>("menuSounds").transform.parent = audio.transform;
        audio.evilSounds = Clips("dark");
        audio.lightSounds = Clips("light");
        audio.choiseSound = Clips("choice");
        audio.menuSounds = Clips("menu");
        audio.tapSound = Clips("tap");

        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.gameState = state;
        sound.soundOn = new GameObject("soundOn");
        sound.soundOff = new GameObject("soundOff");
        Button("sound", sound.SoundOn);

        Autologin autologin = Add<Autologin>("Autologin");
        autologin.menu = menu;
        autologin.sprite = Blank("autologin off");
        autologin.spriteDown = Blank("autologin on");
        autologin.button = Button("autologin", autologin.SetAutologin);
        autologin.image = autologin.button.gameObject.AddComponent<Image>();
        return state;
    }

    // What Light and Dark add: the board's 16 anchors, the tile prefab with a sprite for each
    // value from 2 to 8192, the game, its logic and its particles.
    static void Game(GameState state)
    {
        GameManager manager = Add<GameManager>("GameManager");
        manager.gameState = state;
        manager.audioManager = state.audioManager;
        manager.parent = new GameObject("tiles").transform;
        manager.elementsSprites = new Sprite[13];
        for (int i = 0; i < 13; i++)
            manager.elementsSprites[i] = Blank((2 << i).ToString());
        for (int a = 0; a < 16; a++)
            new GameObject((a + 1).ToString()).transform.position = new Vector3(a % 4 * 1.2f - 1.8f, 1.8f - a / 4 * 1.2f, 0);

        GameObject tile = new GameObject("tile");
        Engine.objects.Remove(tile);
        tile.AddComponent<SpriteRenderer>().sprite = Blank("tile");
        tile.AddComponent<Size>();
        manager.initialElement = tile.transform;

        GameLogic logic = manager.grid = Add<GameLogic>("GameLogic");
        logic.gameManager = manager;
        ParticleController particles = logic.particles = Add<ParticleController>("ParticleController");
        particles.gameManager = manager;
        particles.gameLogic = logic;
        particles.PUPSIK = 1;
        particles.speed = 0.5f;
        particles.whiteSystem = Add<ParticleSystem>("particles");
        particles.whiteSystem.gameObject.AddComponent<Renderer>();
    }
}
