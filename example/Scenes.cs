// The host's part, which Unity does from the scene files: builds the menu or the game scene with the
// objects each Start looks up and the public fields wired, blank placeholder art named after the
// field it fills, and delivers a click to its handler as a button's onClick does.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Panels start at this point, and Print reports any Animation object whose x is at most -1000
    /// as off screen; Animation.Play moves its object to the origin, which then reads as on screen.
    /// </summary>
    static readonly Vector3 OffScreen = new Vector3(-1000f, 0f, 400f);

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>A template object (a prefab): its copies are in the scene, it is not.</summary>
    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        // Taken out of Host.objects, so the template gets no Awake, Start or Update, is not
        // printed and is not found by GameObject.Find; its Instantiate copies go through the
        // constructor and are registered.
        Host.objects.Remove(prefab);
        return prefab;
    }

    static Transform Panel(string name)
    {
        // Print and Animation.Play both look for the Animation component, so every panel can be
        // reported and moved on screen.
        Transform panel = Add<Animation>(name).transform;
        panel.position = OffScreen;
        return panel;
    }

    static void AddShared()
    {
        // Calling Menu or Game again replaces the previous scene rather than adding to it, and
        // Time.time restarts at zero.
        Host.Clear();
        GameData gd = Add<GameData>("GameData");
        // Every public Sprite and AudioClip field gets a blank asset named after the field, so
        // sound and image lines read, for example, sfxError or loginGoogleBTN.
        foreach (FieldInfo field in typeof(GameData).GetFields())
        {
            if (field.FieldType == typeof(Sprite)) field.SetValue(gd, new Sprite { name = field.Name });
            if (field.FieldType == typeof(AudioClip)) field.SetValue(gd, new AudioClip { name = field.Name });
        }
        // The 28 slots already exist from the field initializer; each gets its own sprite, named
        // by index, e.g. LetterImages[26].
        for (int i = 0; i < gd.LetterImages.Length; i++) gd.LetterImages[i] = new Sprite { name = "LetterImages[" + i + "]" };
        Add<MenuBar>("MenuBar").coinAmount = Add<Text>("CoinAmount");
    }

    public static void Menu()
    {
        AddShared();
        Add<AudioSource>("MainCanvas").gameObject.AddComponent<MainMenu>();
        MainMenuBtn buttons = Add<MainMenuBtn>("MenuButtons");
        buttons.gameObject.AddComponent<AudioSource>();
        buttons.MainMenu = Add<Animation>("MainMenu").transform;
        buttons.SelectMenu = Panel("SelectMenu");
        buttons.AchievMenu = Panel("AchievMenu");
        buttons.OptionsMenu = Panel("OptionsMenu");
        Panel("CreditText");
        AchievSpawn achievements = Add<AchievSpawn>("AchievScrollPanel");
        achievements.AchievItem = Prefab("AchievItem");
        // The Text sits on the template itself, so text written to it is what each copy carries.
        achievements.AchievText = achievements.AchievItem.AddComponent<Text>();
        buttons.AudioSlider = Add<Slider>("AudioSlider");
        buttons.loginBTN = Add<Image>("LoginButton");
        Add<GoldCoinAnim>("GoldCoin").coinImage = Add<Image>("GoldCoinImage");
    }

    public static void Game()
    {
        AddShared();
        HintBtn hint = Add<HintBtn>("HintButtons");
        hint.gameObject.AddComponent<AudioSource>();
        hint.HintMenu = Panel("HintPanel");
        hint.videoHintText = Add<Text>("VideoHintText");
        hint.videoTimeText = Add<Text>("VideoTimeText");
        hint.answerText = Add<Text>("AnswerText");
        Add<GameUiSetup>("Main Canvas").timerText = Add<Text>("TimerText");
        Add<GameUpdate>("GameUpdateObj").answerRow = Add<Text>("AnswerRow");
        LetterSpawn letters = Add<LetterSpawn>("LetterSpawner");
        letters.LetterButton = Prefab("LetterButton");
        // The tile behaviour and its Image both sit on the unregistered template; LetterWindow,
        // unlike it, is an ordinary registered object.
        letters.LetBtn = letters.LetterButton.AddComponent<SelectLetterBTN>();
        letters.LetterImage = letters.LetterButton.AddComponent<Image>();
        letters.LetterWindow = new GameObject("LetterWindow");
    }

    /// <summary>Calls the handler named, as a button's onClick does; "AudioSlide=0.4" first moves the slider.</summary>
    public static void Click(string click)
    {
        // For AudioSlide=0.4 parts is AudioSlide and 0.4; a click without '=' leaves one part and
        // the slider is untouched.
        string[] parts = click.Split('=');
        // The value goes to the first registered object with a Slider, parsed with the invariant
        // culture so 0.4 reads the same in every locale; with no slider, First throws.
        if (parts.Length > 1)
            Host.objects.Select(o => o.GetComponent<Slider>()).First(s => s != null).value = float.Parse(parts[1], CultureInfo.InvariantCulture);
        // Only active objects are searched, in creation order; the first behaviour with a public
        // method of that name taking no arguments handles the click, and later matches are not
        // called.
        foreach (MonoBehaviour behaviour in Host.Behaviours)
        {
            MethodInfo handler = behaviour.GetType().GetMethod(parts[0], Type.EmptyTypes);
            if (handler == null) continue;
            Console.WriteLine("> " + click);
            ((Action)Delegate.CreateDelegate(typeof(Action), behaviour, handler))();
            return;
        }
        throw new ArgumentException("no button in this scene calls " + parts[0]);
    }

    /// <summary>Prints what the screen shows: panels, texts, images, the slider, the music and the letter tiles.</summary>
    public static void Print()
    {
        Console.WriteLine("screen at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s:");
        // Inactive objects and their children are skipped, and letter tiles are left for the one
        // summary line at the end.
        foreach (GameObject o in Host.objects.Where(o => o.activeInHierarchy && o.GetComponent<SelectLetterBTN>() == null))
        {
            if (o.GetComponent<Animation>() != null)
                Console.WriteLine("  " + o.name + ": " + (o.transform.position.x <= OffScreen.x ? "off screen" : "on screen"));
            if (o.GetComponent<Text>() is Text text && text.text != "")
                Console.WriteLine("  " + o.name + ": \"" + text.text + "\"");
            if (o.GetComponent<Image>() is Image image)
                Console.WriteLine("  " + o.name + ": " + (image.sprite == null ? "" : "image " + image.sprite.name + ", ") + "alpha " + image.color.a);
            if (o.GetComponent<Slider>() is Slider slider)
                Console.WriteLine("  " + o.name + ": " + slider.value);
            if (o.GetComponent<AudioSource>() is AudioSource music && music.clip != null)
                Console.WriteLine("  " + o.name + ": music " + music.clip.name + " at volume " + music.volume);
        }
        // Tiles are gathered whether active or not; the template is unregistered, so only copies
        // appear, each as letter#order, e.g. S#1.
        var tiles = Host.objects.Select(o => o.GetComponent<SelectLetterBTN>()).Where(t => t != null);
        if (tiles.Any())
            Console.WriteLine("  letter tiles: " + string.Join(" ", tiles.Select(t => t.whichLetter + "#" + t.letOrderNum)));
    }
}
