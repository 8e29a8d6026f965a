// The start: does Unity's part. Builds the scene in code, then runs frames from typed commands.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One simulated frame lasts 1/32 s (0.03125 s), so Wait(0.5f) is 16 frames and Wait(61) is
    /// 1952.
    /// </summary>
    public const float Frame = 1 / 32f;

    public static void Main(string[] args)
    {
        // The first argument must be a GameLanguage member name such as Cn, En or Hk, matched
        // case-sensitively; any other word makes Enum.Parse throw.
        BuildScene(args.Length > 0 ? Enum.Parse<GameLanguage>(args[0]) : GameLanguage.En);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // The added space makes Split return at least two words, so words[1] exists, as an
            // empty string, for a command typed without an argument; an unknown first word is
            // ignored.
            string[] words = (line.Trim() + " ").Split(' ');
            if (words[0] == "click") Click(words[1]);
            else if (words[0] == "wait") Wait(float.Parse(words[1]));
            else if (words[0] == "show") Show();
        }
    }

    public static void BuildScene(GameLanguage language)
    {
        // Clear drops any earlier scene and queued next-frame actions, so the scene can be built
        // again, as each test does.
        Engine.Clear();
        Transform root = new GameObject("Scene").transform;
        // The root stays hidden while it is wired, so no Awake or OnEnable runs before every field
        // below is set; they run at the final SetActive(true) in creation order, so GameMain,
        // created first, loads UserData before the other scripts wake.
        root.gameObject.SetActive(false);
        Script<GameMain>(root)._CurrentGameLanguage = language;
        Script<GameController>(root);
        Script<UnityADSClass>(root);
        UIMain ui = Script<UIMain>(root);
        ui.m_CnFont = new Font("Chinese");
        ui.m_EnFont = new Font("Latin");
        ui.m_TopGameGold.transform.position = new Vector3(300, 600, 0);
        Script<WorldRoot>(root);
        // Prices are value × 1000^index: the ball panel's items cost 500 and 2 × 1000 = 2000, the
        // big ball panel's one item 1 × 1000^2, one million.
        ui.m_BallPanel = BallPanel(ui.transform, "BallPanel", new float[] { 500, 2 }, new int[] { 0, 1 });
        ui.m_BigBallPanel = BallPanel(ui.transform, "BigBallPanel", new float[] { 1 }, new int[] { 2 });
        ui.m_FiveCollectMask = Script<UIFiveCollectMask>(ui.transform);
        // The x5 panel and the collect panel start hidden, so they wake only when first shown.
        ui.m_FiveCollectMask.gameObject.SetActive(false);
        UICollectMaskPanel collect = ui._CollectMask = Script<UICollectMaskPanel>(ui.transform);
        collect.gameObject.SetActive(false);
        // The diamonds panel stands beside the offline panel, since OpenPanel(2) shows it alone.
        collect.m_DiamondsPanel.transform.parent = ui.transform;
        collect.m_DiamondsPanel.SetActive(false);
        // Script made these parts children of the collect panel; moving them under the diamonds
        // panel lets that panel show or hide them with itself.
        foreach (Component part in new Component[] { collect.m_D_WelcomeText, collect.m_D_DiamondsText, collect.m_D_DiamondsImage, collect.m_D_CollectButton })
        {
            part.transform.parent = collect.m_DiamondsPanel.transform;
        }
        collect.m_D_CollectButton.onClick.AddListener(collect.CollectGameGold);
        UIDashboard dashboard = Script<UIDashboard>(ui.transform);
        dashboard.m_CurrentDashboardTime.gameObject.SetActive(false);
        dashboard.gameObject.SetActive(false);
        // PowerButton is a bare button under UIMain, created only here; tapping it opens the
        // dashboard, which is how the tests reach it.
        Child<Button>(ui.transform, "PowerButton").onClick.AddListener(dashboard.Open);
        // Awake and OnEnable run here for every behaviour now shown; Start and Update begin only
        // with the first Engine.Step.
        root.gameObject.SetActive(true);
    }

    public static void Wait(float seconds)
    {
        // Runs whole frames, rounding up: 0.5 s is 16 frames, 0.04 s is 2, and 0 or less runs
        // none.
        for (int i = 0; i < Math.Ceiling(seconds / Frame); i++)
        {
            Engine.Step(Frame);
        }
    }

    public static void Click(string name)
    {
        // Find also returns hidden objects, so a hidden button is reported as hidden rather than
        // missing.
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null) Console.WriteLine("no button " + name);
        else if (button.Tap()) Console.WriteLine("clicked " + name);
        else Console.WriteLine(name + (button.gameObject.activeInHierarchy ? " is not interactable" : " is hidden"));
    }

    public static void Show()
    {
        foreach (GameObject shown in Engine.m_Objects.Where(o => o.activeInHierarchy))
        {
            Text text = shown.GetComponent<Text>();
            Button button = shown.GetComponent<Button>();
            Animation animation = shown.GetComponent<Animation>();
            if (text != null) Console.WriteLine(shown.name + ": " + text.text?.Replace("\n", " "));
            if (button != null) Console.WriteLine(shown.name + (button.interactable ? ": interactable" : ": not interactable"));
            if (animation != null) Console.WriteLine(shown.name + (animation.isPlaying ? ": playing" : ": stopped"));
            if (shown.name == "m_Pointer") Console.WriteLine("m_Pointer: rotation z " + shown.transform.rotation.z);
        }
        // Counts every Diamond object still in the scene, shown or not; destroyed ones have left
        // Engine.m_Objects.
        Console.WriteLine("flying diamonds: " + Engine.m_Objects.Count(o => o.name == "Diamond"));
    }

    // An object with the script, its inspector fields set to child objects named after the fields.
    private static T Script<T>(Transform parent, string name = null) where T : MonoBehaviour
    {
        // Without a name the object is named after the type, so tests can find it as, for example,
        // UIDashboard.
        T script = Child<T>(parent, name ?? typeof(T).Name);
        // GameObject fields get an empty child and Component fields a child carrying that
        // component; MonoBehaviour fields, arrays and other types such as Font stay null for the
        // caller to fill.
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, Child<Transform>(script.transform, field.Name).gameObject);
            else if (field.FieldType.IsSubclassOf(typeof(Component)) && !field.FieldType.IsSubclassOf(typeof(MonoBehaviour)))
                field.SetValue(script, Child(script.transform, field.Name, field.FieldType));
        }
        return script;
    }

    private static UIBallPanel BallPanel(Transform parent, string name, float[] prices, int[] priceIndexes)
    {
        UIBallPanel panel = Script<UIBallPanel>(parent, name);
        panel.m_Prices = prices;
        panel.m_PriceIndexes = priceIndexes;
        // One buy button per price, named like BallPanelBuy0, BallPanelBuy1 and BigBallPanelBuy0;
        // Script leaves array fields empty, so they are set here.
        panel.m_BuyButtons = prices.Select((price, i) => Child<Button>(panel.transform, name + "Buy" + i)).ToArray();
        return panel;
    }

    private static T Child<T>(Transform parent, string name) where T : Component
    {
        return (T)Child(parent, name, typeof(T));
    }

    private static Component Child(Transform parent, string name, Type type)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent;
        // A GameObject already owns a transform, so asking for a Transform returns that one
        // instead of adding a second.
        return typeof(Transform).IsAssignableFrom(type) ? child.transform : child.AddComponent(type);
    }
}
