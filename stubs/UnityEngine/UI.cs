// Stand-in for Unity's UI, animator, audio, events and scene manager: plain values with no layout, animation or sound engine.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Sprite overrideSprite;
		public float fillAmount = 1;
	}

	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class InputField : Behaviour
	{
		public string text = string.Empty;
	}

	public class Button : Behaviour
	{
	}

	public class ScrollRect : Behaviour
	{
		public float horizontalNormalizedPosition;
	}

	/// <summary>No layout engine: it records what was marked.</summary>
	public static class LayoutRebuilder
	{
		public static readonly List<RectTransform> marked = new List<RectTransform>();

		public static void MarkLayoutForRebuild(RectTransform rect)
		{
			marked.Add(rect);
		}
	}
}

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;

		public void SetBool(string name, bool value) => parameters[name] = value;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("[audio] " + clip.name);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call) => calls += call;

		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The load happens at the start of the next frame.</summary>
		public static void LoadSceneAsync(string sceneName)
		{
			Engine.Later(() => Engine.Load(sceneName));
		}
	}
}

namespace UnityEngine.Networking
{
}
