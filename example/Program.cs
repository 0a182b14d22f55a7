// The console host that plays Unity's part: it builds the three scenes (no scene files), registers them
// with the stand-in SceneManager, loads scene 0 (or the scene given as the first argument), turns each
// typed command into the click that the scene's button makes, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Printed whenever a command matches no branch in Run. That includes unknown words, a missing
    /// argument and a hero index that is out of range.
    /// </summary>
    const string Help = "命令: click 方法名 | type 名字 | hero my N | hero enemy N | dialog N | quit";
    //当前场景的按钮：按钮调用的方法名 → 按钮和点击
    static readonly Dictionary<string, (GameObject button, Action click)> buttons = new Dictionary<string, (GameObject, Action)>();

    public static void Main(string[] args)
    {
        // Application.quitting clears this flag, so a quit command or the end of input ends the
        // loop. It is checked again after Run, so nothing is printed after quitting.
        bool running = true;
        Application.quitting += () => running = false;
        RegisterScenes();
        // The first argument must be a scene number from 0 to 2; a word that is not a number makes
        // int.Parse throw.
        SceneManager.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
        Show();
        while (running)
        {
            string line = Console.ReadLine();
            // ReadLine returns null at the end of input, such as a closed pipe, and this is
            // treated like quit.
            if (line == null)
            {
                Application.Quit();
                break;
            }
            Console.WriteLine("> " + line);
            Run(line.Trim());
            if (running)
            {
                Show();
            }
        }
    }

    public static void RegisterScenes()
    {
        // The scene number chooses the builder: 0 is the start screen, 1 the main menu and 2 the
        // game.
        SceneManager.builders[0] = BuildStart;
        SceneManager.builders[1] = BuildMenu;
        SceneManager.builders[2] = BuildGame;
    }

    //执行一条命令；对话框打开时盖住屏幕，只有它的按钮能点
    public static void Run(string command)
    {
        // The split has at most two parts, so the argument keeps every later space. For example,
        // "hero my 2" gives the argument "my 2", which is split again below into ["my", "2"].
        string[] words = command.Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        // The dialog is looked up before any branch is chosen. While one is open, only quit and
        // "dialog 0/1" get through; every other command prints the blocking notice.
        DialogController dialog = Object.FindObjectsOfType<DialogController>().FirstOrDefault();
        InputField nameField = Object.FindObjectsOfType<InputField>().FirstOrDefault();
        GameManager game = GameManager.I_gameManager;
        string[] hero = argument.Split(' ');
        // "my" picks the column of your heroes and "enemy" the column of enemy heroes. Any other
        // word, or a scene with no GameManager, leaves null, and the command falls through to
        // Help.
        RectTransform column = game == null ? null : hero[0] == "my" ? game.myheromon : hero[0] == "enemy" ? game.thatheromon : null;
        // Quit is tested first, so it works even while a dialog covers the screen.
        if (words[0] == "quit")
        {
            Application.Quit();
        }
        else if (words[0] == "dialog" && dialog != null && (argument == "0" || argument == "1"))
        {
            dialog.ClickButton(int.Parse(argument));
        }
        else if (dialog != null)
        {
            Console.WriteLine("对话框挡住了屏幕：dialog 0 或 dialog 1");
        }
        else if (words[0] == "click" && buttons.TryGetValue(argument, out var button) && button.button.activeInHierarchy)
        {
            button.click();
        }
        else if (words[0] == "type" && nameField != null)
        {
            // Only the first InputField found is set; in a scene with none, the command prints
            // Help.
            nameField.text = argument;
        }
        else if (words[0] == "hero" && column != null && hero.Length == 2 && int.TryParse(hero[1], out int index) && index >= 0 && index < column.childCount)
        {
            column.GetChild(index).GetComponent<SetHero>().HeroButtonDown();
        }
        else
        {
            Console.WriteLine(Help);
        }
    }

    //打印屏幕上显示的内容：每个显示着的文字，一张武将卡一行
    public static void Show()
    {
        Console.WriteLine("----");
        // Printing starts from each root transform, and the recursive Show walks down from there.
        foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
        {
            Show(root);
        }
    }

    static void Show(Transform item)
    {
        // An inactive object returns before its children are visited, so a hidden panel hides its
        // whole subtree.
        if (!item.gameObject.activeSelf)
        {
            return;
        }
        GameManager game = GameManager.I_gameManager;
        SetHero hero = item.GetComponent<SetHero>();
        Text text = item.GetComponent<Text>();
        Image image = item.GetComponent<Image>();
        DialogController dialog = item.GetComponent<DialogController>();
        // A dialog prints its message and its two choices, then returns without printing its
        // children.
        if (dialog != null)
        {
            Console.WriteLine(dialog.messageText.text + "\n[" + dialog.button0Text.text + "] dialog 0\n[" + dialog.button1Text.text + "] dialog 1");
            return;
        }
        if (hero != null)
        {
            // The arrow marks a card that is either of the two selected heroes.
            string selected = hero == game.whichSelected || hero == game.thatSelected ? " ◀" : "";
            // Collects the non-empty texts of the card's direct children and joins them with
            // spaces on one line.
            string[] texts = Enumerable.Range(0, item.childCount).Select(i => item.GetChild(i).GetComponent<Text>()?.text).Where(t => !string.IsNullOrEmpty(t)).ToArray();
            Console.WriteLine("  hero " + (item.parent == game.myheromon ? "my " : "enemy ") + item.GetSiblingIndex() + ": " + string.Join(" ", texts) + selected);
            return;
        }
        // A reverse lookup in buttons that gives the method name registered for this object, or
        // null for a plain label.
        string method = buttons.FirstOrDefault(b => b.Value.button == item.gameObject).Key;
        // A plain label prints only when it has text. A button prints even when its text is empty,
        // so its click command is always visible.
        if (text != null && text.text != "" && method == null)
        {
            Console.WriteLine(text.text);
        }
        else if (text != null && method != null)
        {
            // The tick shows which policy button the Gou marker sits under, by comparing x
            // positions. At the start Gou is at x 100, so the first button is ticked.
            bool ticked = game != null && Array.IndexOf(game.buttons, item) >= 0 && item.position.x == game.gouzi.position.x;
            Console.WriteLine("[" + text.text + (ticked ? " ✔" : "") + "] click " + method);
        }
        if (image != null)
        {
            Console.WriteLine("(图片 " + image.sprite.name + ")");
        }
        // Children print after their parent's own line, depth first and in sibling order.
        for (int i = 0; i < item.childCount; i++)
        {
            Show(item.GetChild(i));
        }
    }

    //新建物体，挂在 parent 下
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        gameObject.SetActive(active);
        return gameObject;
    }

    static RectTransform Panel(string name, Transform parent = null)
    {
        return (RectTransform)Make(name, parent).transform;
    }

    static Text Label(string text, Transform parent = null)
    {
        Text label = Make(text, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    //新建按钮：文字 label，点击时调用 click
    static RectTransform Button(string label, Action click, Transform parent = null)
    {
        Text text = Label(label, parent);
        // Registering under the method name means a later button with the same method replaces the
        // earlier one.
        buttons[click.Method.Name] = (text.gameObject, click);
        return text.rectTransform;
    }

    //场景0：开始界面
    static void BuildStart()
    {
        // Drops the previous scene's buttons, so that stale clicks are not offered.
        buttons.Clear();
        InterfaceManager manager = Make("InterfaceManager").AddComponent<InterfaceManager>();
        manager.groMoreAppId_Android = "placeholder-gromore-app-id";
        manager.groMoreRewardAdId_Android = "placeholder-gromore-reward-ad-id";
        manager.admobRewardedId_iOS = "placeholder-admob-rewarded-id";
        manager.umengId_Android = "placeholder-umeng-android-id";
        manager.umengId_iOS = "placeholder-umeng-ios-id";
        manager.clientID = "placeholder-taptap-client-id";
        Make("Main Camera").AddComponent<Camera>();
        // The label starts empty; the LocalizationText enum value decides the text it shows, which
        // the tests read as "开  始".
        Button("", manager.IntoNext).gameObject.AddComponent<LocalizationText>().stringEnum = enStringEnum.开始;
    }

    //场景1：主菜单
    static void BuildMenu()
    {
        buttons.Clear();
        MainMenu mainMenu = Make("MainMenu").AddComponent<MainMenu>();
        mainMenu.audioSource = mainMenu.gameObject.AddComponent<AudioSource>();
        mainMenu.audioSource.clip = new AudioClip { name = "点击" };
        Label("三国");
        Button("开始游戏", mainMenu.InToGame);
        Button("困难模式", mainMenu.InToHardGame);
        Button("玩法", mainMenu.OpenView);
        Button("退出", mainMenu.ExitGame);
        // Built inactive, so only OpenView can show it, and with it the close button.
        mainMenu.howtoplaypanel = Make("HowToPlay", null, false);
        mainMenu.howtoplaypanel.AddComponent<Image>().sprite = new Sprite { name = "玩法说明" };
        Button("关闭", mainMenu.CloseView, mainMenu.howtoplaypanel.transform);
    }

    //场景2：游戏
    static void BuildGame()
    {
        buttons.Clear();
        Camera camera = Make("Main Camera").AddComponent<Camera>();
        GameManager game = Make("GameManager").AddComponent<GameManager>();
        game.Bgaudio = game.gameObject.AddComponent<AudioSource>();
        game.Bgaudio.clip = new AudioClip { name = "背景音乐" };
        // The music starts playing at volume 0; after you enter the game the tests expect volume
        // 1.
        game.Bgaudio.volume = 0;
        game.Bgaudio.Play();
        game.audioSource = game.gameObject.AddComponent<AudioSource>();
        game.myaudio = new[] { new AudioClip { name = "点击" }, new AudioClip { name = "战斗" } };
        game.year = Label("");
        game.myArmyText = Label("");
        game.thstArmyText = Label("");
        game.onEnemy = Label("暂无敌军").gameObject;
        GameInstaller installer = Make("GameInstaller").AddComponent<GameInstaller>();
        installer.JianTou = Panel("JianTou", camera.transform);
        Label("我方武将：");
        installer.HeroMon = Panel("HeroMon");
        Label("敌方武将：");
        installer.ThatMon = Panel("ThatMon");
        game.downShowText = Label("");
        game.buttons = new[] { Button("招募", game.ZhaoMuButton), Button("征兵", game.ZhengbingButton), Button("精练", game.JingLianButton) };
        // Places the three policy buttons at x 100, 200 and 300. Gou copies the first position
        // just below, so Show ticks "招募" at first.
        for (int i = 0; i < game.buttons.Length; i++)
        {
            game.buttons[i].position = new Vector2(100 * (i + 1), 0);
        }
        installer.Gou = Panel("Gou");
        installer.Gou.position = game.buttons[0].position;
        Button("下一年", game.ChangDay);
        Button("音效开关", game.StopSound);

        game.startmon = Make("StartPanel");
        Transform start = game.startmon.transform;
        Label("输入名字，分配40点武力和智力：", start);
        game.inputField = Make("NameField", start).AddComponent<InputField>();
        // The same Text serves as the field's text component and as yournametytext, so typing a
        // name also sets that label.
        game.inputField.textComponent = game.yournametytext = Label("", game.inputField.transform);
        // The starting texts match a base of 60 in each stat with 40 points left to share.
        game.yourwulitext = Label("武力： 60", start);
        game.yourzhilitext = Label("智力： 60", start);
        game.shengyutext = Label("剩余点数： 40", start);
        Button("武力+1", game.Addwuli, start);
        Button("智力+1", game.Addzhili, start);
        Button("全加武力", game.AllWuLi, start);
        Button("全加智力", game.AllZhiLi, start);
        Button("复位", game.FuWei, start);
        Button("进入游戏", game.InToGame, start);

        game.howtoplayimage = Make("HowToPlay", null, false).AddComponent<Image>();
        game.howtoplayimage.sprite = new Sprite { name = "玩法说明1" };
        game.howtoplay02 = new Sprite { name = "玩法说明2" };
        Button("知道了", game.ZhiDaoLe, game.howtoplayimage.transform);

        game.endpanel = Make("EndPanel", null, false);
        Transform end = game.endpanel.transform;
        game.chijitext = Label("", end);
        game.counttext = Label("", end);
        game.endreason = Label("", end);
        Button("重新开始", game.Restart, end);
        Button("返回主菜单", game.BackToManu, end);

        // Added last, once every installer field is set and the installer is in its Installers
        // list.
        Make("SceneContext").AddComponent<SceneContext>().Installers.Add(installer);
    }
}
