using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat;
using UnityEngine;

/// <summary>
/// What Unity and the scene would do for the menus: builds the scene in code, runs the player loop,
/// taps buttons and types into controls on command, and tells what changed on screen.
/// </summary>
public class MenuScene
{
	private const float FrameTime = 0.05f;

	public Game Game;
	public MenuScript Menu;
	public HSConfirmationDiaplay ScorePanel;
	public OptionsManager Options;
	public ChallengeCompleteNotificationManager Notices;
	public ParticleController Particles;

	// The buttons that the scripts hide or disable, by the handler each carries, as the scene ties them.
	private static readonly Dictionary<string, string> Buttons = new Dictionary<string, string>
	{
		{ "MenuScript.BackToMenuButtonClick", "BackToMenuButton" },
		{ "MenuScript.OnShopDailyRewardClicked", "m_ShopDailyRewardButton" },
		{ "MenuScript.OnMissionRestartClicked", "m_MissionRestartButton" },
		{ "MenuScript.ExitTutorialButtonClick", "m_ExitTutorialButton" },
		{ "MenuScript.OnShopBundle1Clicked", "m_ShopBundle1Button" },
		{ "MenuScript.OnShopBundle2Clicked", "m_ShopBundle2Button" },
		{ "MenuScript.OnShopBundle3Clicked", "m_ShopBundle3Button" },
		{ "HSConfirmationDiaplay.ConfirmClick", "m_PostButton" },
		{ "HSConfirmationDiaplay.OnPostFacebook", "m_PostFacebookButton" },
		{ "HSConfirmationDiaplay.OnPostTwitter", "m_PostTwitterButton" },
		{ "HSConfirmationDiaplay.OnLikeFacebook", "m_LikeFacebookButton" },
		{ "HSConfirmationDiaplay.OnLikeTwitter", "m_LikeTwitterButton" },
		{ "HSConfirmationDiaplay.OnLogoutFacebook", "m_LogoutFacebookButton" },
		{ "HSConfirmationDiaplay.OnLogoutTwitter", "m_LogoutTwitterButton" },
		{ "HSConfirmationDiaplay.OnCloseMessage", "m_MessageBoxButton" },
		{ "HSConfirmationDiaplay.OnAppStore", "m_AppStoreButton" },
		{ "HSConfirmationDiaplay.OnGooglePlay", "m_GooglePlayButton" },
		{ "HSConfirmationDiaplay.OnAmazon", "m_AmazonButton" },
	};

	private Dictionary<string, GameObject> m_Objects = new Dictionary<string, GameObject>();
	private Dictionary<GameObject, Dictionary<string, string>> m_Shown = new Dictionary<GameObject, Dictionary<string, string>>();
	private List<string> m_Output = new List<string>();

	public static MenuScene Build(string prefsPath, string serverURL)
	{
		PlayerLoop.Reset();
		PlayerPrefsObscured.FilePath = prefsPath;
		// The plug-ins start as on a fresh start of the app: no listeners, signed out.
		foreach (Type plugin in new Type[] { typeof(GoogleIABManager), typeof(Prime31.FacebookManager), typeof(Prime31.TwitterManager) })
		{
			foreach (FieldInfo listeners in plugin.GetFields())
				listeners.SetValue(null, null);
		}
		FacebookCombo.logout();
		TwitterCombo.logout();
		Debug.Lines.Clear();

		MenuScene scene = new MenuScene();
		// The objects whose Awake sets a static or a singleton are made first, so they wake first.
		Type[] types = { typeof(Game), typeof(GlyphManager), typeof(ChallengeManager), typeof(SkillDescriptionDisplay), typeof(MenuScript), typeof(HSConfirmationDiaplay), typeof(OptionsManager), typeof(ChallengeCompleteNotificationManager), typeof(ParticleController) };
		string[] keys = { "Game", "GlyphManager", "ChallengeManager", "SkillDescriptionDisplay", "m_MenuScript", "m_HSConfirmationDiaplay", "m_OptionsManager", "ChallengeCompleteNotificationManager", "ParticleController" };
		Component[] parts = types.Select((type, i) => scene.Part(keys[i], type, null)).ToArray();
		foreach (Component part in parts)
			scene.Fill(part, string.Empty);
		scene.Game = (Game)parts[0];
		scene.Menu = (MenuScript)parts[4];
		scene.ScorePanel = (HSConfirmationDiaplay)parts[5];
		scene.Options = (OptionsManager)parts[6];
		scene.Notices = (ChallengeCompleteNotificationManager)parts[7];
		scene.Particles = (ParticleController)parts[8];
		scene.Lay(serverURL);
		PlayerLoop.Load();
		scene.Settle();
		scene.m_Output.Clear();
		return scene;
	}

	// The values the scene's inspector would hold, beyond the objects themselves.
	private void Lay(string serverURL)
	{
		Game.m_AndroidPlatform = AndroidPlatform.Google;
		Menu.m_DifficultiesText = new string[] { "Easy", "Normal", "Hard", "Mission" };
		List<ArmoringDisplay>[] armory = { Menu.ArmDisplayList, Menu.ChestDisplayList, Menu.HeadDisplayList, Menu.LegDisplayList };
		string[] slots = { "Arm", "Chest", "Head", "Leg" };
		for (int s = 0; s < armory.Length; s++)
		{
			for (int i = 0; i < armory[s].Count; i++)
			{
				armory[s][i].PeiceKey = slots[s];
				armory[s][i].m_iIndex = i;
				armory[s][i].m_iCost = 1000 * (i + 1);
				armory[s][i].transform.position = new Vector3(2 * i, -2 * s, 0);
			}
		}
		for (int i = 0; i < Menu.SkillDisplays.Count; i++)
			Menu.SkillDisplays[i].Key = "Skill" + i;
		foreach (string panel in new string[] { "m_MainMenuPlay", "m_MainMenuConfirmation", "m_MainMenuShop", "m_MainMenuTapjoy", "m_MainMenuCredits", "Armory" })
			Object(panel).AddComponent(typeof(Dynamic_UI_Object));
		((Renderer)Object("m_TopScroll").AddComponent(typeof(Renderer))).bounds.size = new Vector3(8, 2, 0);
		Object("m_ChallengeCompleteNotification").AddComponent(typeof(AudioSource));
		Object("m_ArmoryCameraPoint").transform.position = new Vector3(20, 0, 0);
		Object("SmokePrefab").AddComponent(typeof(PackedSprite));
		Object("SmokePrefab").SetActive(false);
		Particles.ParticleFrequency = 20;
		Particles.ParticleCount = 10;
		ScorePanel.m_HSController.m_ServerURL = serverURL;
		Object("m_DeathScreen").SetActive(false);
		Object("m_ChartBoostInGameAdd").SetActive(false);
	}

	public GameObject Object(string key)
	{
		if (!m_Objects.ContainsKey(key))
			m_Objects[key] = new GameObject(key);
		return m_Objects[key];
	}

	// The component of that type on the object of that key, made and filled if it is new; its fields
	// get objects keyed by prefix + field name (a null prefix leaves it unfilled).
	private Component Part(string key, Type type, string prefix)
	{
		GameObject go = Object(key);
		if (type == typeof(Transform))
			return go.transform;
		Component part = go.GetComponent(type);
		if (part == null)
		{
			part = go.AddComponent(type);
			if (prefix != null)
				Fill(part, prefix);
		}
		return part;
	}

	private void Fill(Component part, string prefix)
	{
		foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType.IsValueType || field.IsDefined(typeof(NonSerializedAttribute)) || field.GetValue(part) != null)
				continue;
			Type element = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType.IsGenericType ? field.FieldType.GetGenericArguments()[0] : null;
			if (element == null)
			{
				field.SetValue(part, Make(field.FieldType, prefix + field.Name, prefix));
				continue;
			}
			// Lists get the few entries the scripts index, each with objects of its own.
			int count = (field.Name == "m_Difficulties" || field.Name == "m_EquippedMarkerList" || field.Name == "m_Pages") ? 4 : 3;
			IList items = field.FieldType.IsArray ? (IList)Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(field.FieldType);
			for (int i = 0; i < count; i++)
			{
				object item = Make(element, prefix + field.Name + i, prefix + field.Name + i + ".");
				if (field.FieldType.IsArray)
					items[i] = item;
				else
					items.Add(item);
			}
			field.SetValue(part, items);
		}
	}

	private object Make(Type type, string key, string prefix)
	{
		if (type == typeof(GameObject))
			return Object(key);
		if (typeof(Component).IsAssignableFrom(type))
			return Part(key, type, prefix);
		return null;
	}

	/// <summary>
	/// Runs one command and answers what changed on screen and what a player would notice:
	/// "Component.Method args…" (a tap, or a call game code would make), "set Component.field.member
	/// value" (typing into a control), "wait seconds" (frames run).
	/// </summary>
	public string Run(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return string.Empty;
		if (words[0] == "wait" && words.Length == 2)
		{
			for (float t = 0; t < float.Parse(words[1], CultureInfo.InvariantCulture); t += FrameTime)
				PlayerLoop.Frame(FrameTime);
		}
		else if (!((words[0] == "set" && words.Length > 2) ? Set(words[1], string.Join(" ", words.Skip(2))) : Call(words[0], words.Skip(1).ToArray())))
			return "unknown: " + command;
		Report();
		Settle();
		string answer = string.Join("\n", m_Output);
		m_Output.Clear();
		return answer;
	}

	// Frames run until the coroutines are over and one more frame has passed.
	private void Settle()
	{
		int idle = 0;
		for (float t = 0; t < 60 && idle < 2; t += FrameTime)
		{
			PlayerLoop.Frame(FrameTime);
			Report();
			idle = PlayerLoop.Busy ? 0 : idle + 1;
		}
	}

	private bool Call(string target, string[] args)
	{
		string[] names = target.Split('.');
		Component part = names.Length == 2 ? Find(names[0]) : null;
		MethodInfo method = (part == null) ? null : part.GetType().GetMethods().FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Length == args.Length);
		if (method == null)
			return false;
		// EZ GUI calls a button's method only while the button is shown and enabled.
		GameObject button = Buttons.ContainsKey(target) ? Object(Buttons[target]) : null;
		UIButton control = (button == null) ? null : button.GetComponent(typeof(UIButton)) as UIButton;
		if (button != null && (!button.activeSelf || (control && !control.controlIsEnabled)))
		{
			m_Output.Add("tap refused: " + button.name + " is hidden or disabled");
			return true;
		}
		object[] values = method.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
		object result = method.Invoke(part, BindingFlags.DoNotWrapExceptions, null, values, null);
		if (result is IEnumerator)
			((MonoBehaviour)part).StartCoroutine((IEnumerator)result);
		return true;
	}

	private bool Set(string path, string value)
	{
		string[] names = path.Split('.');
		object target = Find(names[0]);
		for (int i = 1; target != null && i < names.Length; i++)
		{
			FieldInfo field = target.GetType().GetField(names[i]);
			PropertyInfo property = target.GetType().GetProperty(names[i]);
			if (i < names.Length - 1)
				target = (field != null) ? field.GetValue(target) : (property != null) ? property.GetValue(target) : null;
			else if (field != null)
				field.SetValue(target, Parse(value, field.FieldType));
			else if (property != null)
				property.SetValue(target, Parse(value, property.PropertyType));
			else
				return false;
		}
		// A slider runs its method on a change, as EZ GUI's does: MusicVolumeSlider runs UpdateMusicVolume.
		if (target is UISlider)
			Call(names[0] + ".Update" + names[1].Replace("Slider", string.Empty), new string[0]);
		return target != null;
	}

	private Component Find(string typeName)
	{
		Type type = typeof(Game).Assembly.GetType(typeName);
		if (type == null || !typeof(Component).IsAssignableFrom(type))
			return null;
		return PlayerLoop.Objects.Select(go => go.GetComponent(type)).FirstOrDefault(c => c != null);
	}

	private static object Parse(string text, Type type)
	{
		if (type == typeof(Vector2))
			return new Vector2(float.Parse(text.Split(',')[0], CultureInfo.InvariantCulture), float.Parse(text.Split(',')[1], CultureInfo.InvariantCulture));
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	// Adds what was logged and each change on screen since the last report.
	private void Report()
	{
		m_Output.AddRange(Debug.Lines);
		Debug.Lines.Clear();
		Dictionary<GameObject, Dictionary<string, string>> shown = new Dictionary<GameObject, Dictionary<string, string>>();
		foreach (GameObject go in PlayerLoop.Objects)
		{
			shown[go] = Look(go);
			// A new object is told of only once it is shown.
			if (!m_Shown.ContainsKey(go) && !go.activeSelf)
				continue;
			foreach (KeyValuePair<string, string> seen in shown[go])
			{
				if (!m_Shown.ContainsKey(go) || m_Shown[go][seen.Key] != seen.Value)
					m_Output.Add(go.name + ": " + seen.Key + seen.Value);
			}
		}
		foreach (GameObject go in m_Shown.Keys)
		{
			if (!shown.ContainsKey(go))
				m_Output.Add(go.name + ": removed");
		}
		m_Shown = shown;
	}

	private static Dictionary<string, string> Look(GameObject go)
	{
		Dictionary<string, string> seen = new Dictionary<string, string>();
		seen[string.Empty] = go.activeSelf ? "shown" : "hidden";
		seen["moved to "] = go.transform.position.ToString();
		SpriteText text = go.GetComponent(typeof(SpriteText)) as SpriteText;
		UITextField field = go.GetComponent(typeof(UITextField)) as UITextField;
		SpriteRoot sprite = go.GetComponent(typeof(SpriteRoot)) as SpriteRoot;
		UIButton button = go.GetComponent(typeof(UIButton)) as UIButton;
		AudioSource audio = go.audio;
		if (text || field)
			seen["text "] = "\"" + (text ? text.Text : field.Text) + "\"";
		if (text || sprite)
			seen["alpha "] = (text ? text.Color.a : sprite.Color.a).ToString(CultureInfo.InvariantCulture);
		if (button)
			seen["control enabled "] = button.controlIsEnabled.ToString();
		if (audio)
			seen["volume "] = audio.volume.ToString(CultureInfo.InvariantCulture);
		return seen;
	}
}
