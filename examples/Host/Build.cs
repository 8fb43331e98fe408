// The console host's scene-building helpers: what the engine's editor would hold in the scene files.
using System;
using UnityEngine;

namespace Host
{
	static class Build
	{
		public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
		{
			T c = go.AddComponent<T>();
			set?.Invoke(c);
			return c;
		}

		/// <summary>A label; with a key, BaseUILabelTranslation turns it into the text at Start.</summary>
		public static UILabel Label(string name, GameObject parent, string text, float x = 0, float y = 0, bool translate = false)
		{
			GameObject go = Obj(name, parent, x, y);
			UILabel l = Add<UILabel>(go, c => c.text = text);
			if (translate) Add<BaseUILabelTranslation>(go);
			return l;
		}

		public static UISprite Sprite(string name, GameObject parent, string spriteName, float x = 0, float y = 0)
		{
			return Add<UISprite>(Obj(name, parent, x, y), c => c.spriteName = spriteName);
		}

		/// <summary>A clickable object: a collider, an NGUI button and a background sprite.</summary>
		public static GameObject Clickable(string name, GameObject parent, float x = 0, float y = 0)
		{
			GameObject go = Obj(name, parent, x, y);
			Add<BoxCollider>(go);
			Add<UIButton>(go);
			Add<UISprite>(go, s => s.spriteName = "BTN_" + name);
			return go;
		}

		public static GameObject HomeButton(string name, GameObject parent, GlobalEnums.enumGameButtonType type, string key = null, float x = 0, float y = 0)
		{
			GameObject go = Clickable(name, parent, x, y);
			Add<HomeButtons>(go, b => b.buttonType = type);
			if (key != null) Label("Label", go, key, 0, 0, true);
			return go;
		}

		public static GameObject GameButton(string name, GameObject parent, GlobalEnums.enumGameButtonType type, string key = null, float x = 0, float y = 0)
		{
			GameObject go = Clickable(name, parent, x, y);
			Add<GameButtons>(go, b => b.buttonType = type);
			if (key != null) Label("Label", go, key, 0, 0, true);
			return go;
		}

		/// <summary>A tween that waits to be played, as tweens sit in the scene.</summary>
		public static T Tween<T>(GameObject go, float duration = 1f) where T : UITweener
		{
			T t = go.AddComponent<T>();
			t.duration = duration;
			t.enabled = false;
			return t;
		}

		public static GameObject Prefab(string name)
		{
			return Engine.MakePrefab(new GameObject(name));
		}

		public static Texture2D Art(string name, int width = 128, int height = 64)
		{
			return new Texture2D(width, height) { name = name };
		}
	}
}
