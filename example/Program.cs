// The host's part of the Unity player: builds the scenes in code as the scene files would hold them, runs frames, reads typed commands.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Engine.Load looks builders up by these names, so this must run before the first load.
	/// </summary>
	public static void Register()
	{
		Engine.scenes["splash"] = Splash;
		Engine.scenes["main"] = MainScene;
	}

	/// <summary>
	/// New objects start as scene roots, and SetParent moves one under its parent. SetActive runs
	/// before any component is added, so scripts added later to an inactive object get no Awake or
	/// OnEnable until the object is activated.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.SetParent(parent.transform);
		g.SetActive(active);
		return g;
	}

	/// <summary>A component on a new object named after it, unless a name is given.</summary>
	static T Add<T>(GameObject parent = null, string name = null, bool active = true) where T : Component
	{
		// The default name lets commands find the object by its script's name. For example,
		// Add<Account>() makes "Account", so "Account getClickLeft" prints the count. On an active
		// object the component wakes at once.
		return Make(name ?? typeof(T).Name, parent, active).AddComponent<T>();
	}

	/// <summary>Missing art is a blank placeholder.</summary>
	static Sprite Art(string name)
	{
		Sprite s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100);
		s.name = name;
		return s;
	}

	static void Splash()
	{
		// The alert is an inactive scene root, so it stays hidden until something activates it.
		Add<SplashScreen>()._blockAlert = Make("BlockAlert", null, false);
	}

	static void MainScene()
	{
		// Each Add wakes its script immediately, so singletons such as Account.Instance exist from
		// this line on. Fields filled after an Add, as on audio below, are set after that script's
		// Awake and OnEnable, and before its Start on the first frame.
		Add<Account>();
		EggController egg = Add<EggController>();
		AudioManager audio = Add<AudioManager>();
		audio.gameObject.AddComponent<AudioSource>();
		audio.showVideoOffer = new AudioClip { name = "show_video_offer" };
		Add<Analytics>();

		AlertsController alerts = Add<AlertsController>();
		alerts.rateUsAlert = Make("RateUsAlert", alerts.gameObject, false);
		alerts.noInternetAlert = Make("NoInternetAlert", alerts.gameObject, false);
		alerts.waitAlert = Make("WaitAlert", alerts.gameObject, false);
		// Settings sits inactive under the alerts, so its Awake waits until showSettings activates
		// it; by then the fields below are filled.
		Settings settings = alerts.settings = Add<Settings>(alerts.gameObject, null, false);
		settings.sounds = Add<Image>(settings.gameObject, "Sounds");
		settings.inputText = Add<InputField>(settings.gameObject, "Email");
		settings.soundOn = Art("sound_on");
		settings.soundOff = Art("sound_off");
		settings.tst = Make("tst", settings.gameObject, false);

		RootController root = Add<RootController>();
		// Prefabs are kept out of the scene roots, so Tutorial's script does not wake here. A copy
		// made by Instantiate gets its _tutor fields pointed at the copied children.
		root.Tutorial = Engine.Prefab("Tutorial");
		Tutorial tutorial = root.Tutorial.AddComponent<Tutorial>();
		tutorial._tutor1 = Make("Tutorial1", root.Tutorial);
		tutorial._tutor2 = Make("Tutorial2", root.Tutorial);
		tutorial._tutor3 = Make("Tutorial3", root.Tutorial);
		root.FirstScreen = Engine.Prefab("FirstScreen");

		SocialController social = Add<SocialController>();
		social.rateUsButton = Make("RateUsButton", social.gameObject);
		social._eggController = egg;

		PrizeController prize = Add<PrizeController>();
		prize.givePrize = new UnityEvent();
		// A prize fired through this event lowers the egg's clicks left by PRIZE_REWARD.
		prize.givePrize.AddListener(egg.givePrize);

		Add<PeriodicalVideoController>().gameObject.AddComponent<Animator>();

		GameObject scroll = Make("ScrollRect");
		scroll.AddComponent<ScrollRect>();
		Swype swype = Add<Swype>(scroll);
		swype.parentAnimator = scroll.AddComponent<Animator>();
		swype.pnl = Make("Panel", swype.gameObject);
		swype.img = Make("Image", swype.pnl);
		// Every GameObject here starts with a RectTransform, so GetComponent finds one. The 300 by
		// 300 rect is centred on the pivot, at x and y -150.
		swype.img.GetComponent<RectTransform>().rect = new Rect(-150, -150, 300, 300);
		swype.round1 = Make("Round1", swype.gameObject);
		swype.round2 = Make("Round2", swype.gameObject);
		swype.buttonLeft = Add<Button>(swype.gameObject, "ButtonLeft").gameObject;
		swype.buttonLeft.AddComponent<Image>();
		swype.buttonRight = Add<Button>(swype.gameObject, "ButtonRight").gameObject;
		swype.buttonRight.AddComponent<Image>();

		Add<AdsController>();
		Add<AppnextSDK>();
		AppnextBaner banner = Add<AppnextBaner>();
		// The panel's children are active themselves but not in the hierarchy, so show and
		// commands can't find them until mainPanel is activated.
		banner.mainPanel = Make("MainPanel", banner.gameObject, false);
		banner.img = Add<Image>(banner.mainPanel, "Picture");
		banner.ratingImg = Add<Image>(banner.mainPanel, "Rating");
		banner.appName = Add<Text>(banner.mainPanel, "AppName");
		banner.descr = Add<Text>(banner.mainPanel, "Description");
		banner.downloads = Add<Text>(banner.mainPanel, "Downloads");
		banner.installBtnText = Add<Text>(banner.mainPanel, "InstallButton");

		Add<Toast>();
		Add<Screenshot>();
		Rebuilder rebuilder = Add<Rebuilder>();
		Make("Row1", rebuilder.gameObject);
		Make("Row2", rebuilder.gameObject);
		Make("Row3", rebuilder.gameObject, false);
		Add<CrossPlatformPushNotificationController>();
		Add<AdServers>();
	}
}

public static class Program
{
	/// <summary>
	/// The reader thread fills this queue and the main loop drains it, so a concurrent queue is
	/// used.
	/// </summary>
	static readonly ConcurrentQueue<string> input = new ConcurrentQueue<string>();
	/// <summary>
	/// The reader thread sets this at the end of input; volatile makes the main loop's read see the
	/// change.
	/// </summary>
	static volatile bool ended;

	public static void Main()
	{
		Scenes.Register();
		Engine.Load("splash");
		// A background thread, so returning from Main ends the process even while this thread
		// waits in ReadLine.
		new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null)
				input.Enqueue(line);
			ended = true;
		}) { IsBackground = true }.Start();
		// The splash and the load of main run before the first command is taken.
		Frames(1);
		// Each pass takes at most one command, then runs one frame. The loop ends on quit, or once
		// input has ended and the queue is empty, so piped commands all run first.
		while (true) {
			if (input.TryDequeue(out string line)) {
				try {
					if (!Run(line.Trim()))
						return;
				} catch (Exception e) {
					// Reflection wraps a called method's exception in TargetInvocationException,
					// so the inner message is printed and the loop goes on.
					Console.WriteLine("error: " + (e.InnerException ?? e).Message);
				}
			} else if (ended)
				return;
			Frames(1 / 60f);
		}
	}

	/// <summary>Frames at about 60 a second, in real time.</summary>
	static void Frames(float seconds)
	{
		// Engine time advances 1/60 per frame whatever the real delay, and the 16 ms sleep keeps
		// the pace near real time. Frames(1 / 60f) runs exactly one frame, since t reaches the
		// bound after one step.
		for (float t = 0; t < seconds; t += 1 / 60f) {
			Engine.Frame();
			Thread.Sleep(16);
		}
	}

	static bool Run(string line)
	{
		// The command and the rest: "wait 2.5" gives "wait" and "2.5". "key" or "wait" with
		// nothing after it throws, and Main reports that as an error.
		string[] words = line.Split(' ', 2);
		switch (words[0]) {
			case "": break;
			case "quit": return false;
			case "pause": Engine.Pause(true); break;
			case "resume": Engine.Pause(false); break;
			// Takes a KeyCode name such as Escape; the key counts as released in the next frame
			// only.
			case "key": Engine.Release(Enum.Parse<KeyCode>(words[1])); break;
			case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
			case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
			// Invariant culture, so "0.5" parses the same on any machine. About 30 frames then run
			// in real time before the next command.
			case "wait": Frames(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "show": Show(Find(words[1]).transform, ""); break;
			default: Call(line); break;
		}
		return true;
	}

	static GameObject Find(string name)
	{
		// Only active objects are searched, so an inactive alert has to be shown before its
		// methods can be called.
		return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
	}

	/// <summary>OBJECT METHOD [ARG...]: the last parameter takes the rest of the line.</summary>
	static void Call(string line)
	{
		// For example, "AdServers earnFyberCoins 500" splits into the object, the method and
		// "500".
		string[] words = line.Split(' ', 3);
		foreach (MonoBehaviour c in Find(words[0]).GetComponents<MonoBehaviour>()) {
			// Public methods only, taking the first match by name in component order. Among
			// overloads, the first one found is taken whatever its parameter count.
			MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == words[1]);
			if (m == null)
				continue;
			ParameterInfo[] ps = m.GetParameters();
			// Splitting into as many parts as there are parameters leaves the rest of the line to
			// the last one, so "AdServers push Hello there" passes "Hello there" whole. A method
			// with parameters but no words after its name throws.
			string[] args = ps.Length == 0 ? new string[0] : words[2].Split(' ', ps.Length);
			// Enums convert by member name and everything else through Convert.ChangeType in
			// invariant culture, for example "12.5" to a double.
			object result = m.Invoke(c, ps.Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i])
				: Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
			// An IEnumerator runs as a coroutine on the same component; other non-void results are
			// printed.
			if (result is IEnumerator routine)
				c.StartCoroutine(routine);
			else if (m.ReturnType != typeof(void))
				Console.WriteLine(result);
			return;
		}
		throw new ArgumentException("no method " + words[1] + " on " + words[0]);
	}

	/// <summary>
	/// Walks inactive children too, since Transform enumerates all of them, indenting two spaces
	/// per level.
	/// </summary>
	static void Show(Transform t, string indent)
	{
		GameObject g = t.gameObject;
		Console.WriteLine(indent + g.name + (g.activeSelf ? "" : " (inactive)")
			+ string.Concat(g.GetComponents<Component>().Select(Describe)));
		foreach (Transform child in t)
			Show(child, indent + "  ");
	}

	static string Describe(Component c)
	{
		switch (c) {
			case Text x: return " text=\"" + x.text + "\"";
			case InputField x: return " input=\"" + x.text + "\"";
			// overrideSprite wins over sprite, and a missing sprite prints an empty name.
			case Image x: return " sprite=" + (x.overrideSprite ?? x.sprite)?.name + " fill=" + x.fillAmount + (x.enabled ? "" : " (disabled)");
			case Button x: return x.enabled ? " button" : " button (disabled)";
			case Animator x: return " animator " + string.Join(",", x.parameters.Select(p => p.Key + "=" + p.Value));
			default: return "";
		}
	}
}
