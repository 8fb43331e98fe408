// Stands in for the maker's Metrics library: observable and PlayerPrefs-backed fields watched by achievements.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Metrics
{
	/// <summary>Marks a string field that holds an achievement id.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class achievmentAttribute : Attribute
	{
	}

	public static class CollectionEventManager
	{
		/// <summary>Steps of each achievement as last synchronised with the game service.</summary>
		public static Dictionary<string, int> achievments_step = new Dictionary<string, int>();
		public static event Action onAchievmentsSync;

		public static void raiseAchievmentsSync()
		{
			onAchievmentsSync?.Invoke();
		}
	}

	/// <summary>An int kept in memory that tells its observers of every Set.</summary>
	[Serializable]
	public class IntObservable
	{
		int value;
		Action<int> observers;

		public int Get()
		{
			return value;
		}

		public void Set(int v)
		{
			value = v;
			observers?.Invoke(v);
		}

		public void addObserver(Action<int> observer)
		{
			observers += observer;
		}
	}

	/// <summary>Ints kept in PlayerPrefs under key + "_" + i.</summary>
	[Serializable]
	public class PlayerPreferenceArrayInt
	{
		public string key;
		public event Action<int, int> onchange;

		public int this[int i]
		{
			get { return PlayerPrefs.GetInt(key + "_" + i, 0); }
			set
			{
				PlayerPrefs.SetInt(key + "_" + i, value);
				onchange?.Invoke(i, value);
			}
		}
	}

	/// <summary>Ints kept in PlayerPrefs under key + "_" + i + "_" + j.</summary>
	[Serializable]
	public class PlayerPreferenceArray2DInt
	{
		public string key;
		public event Action<int, int, int> onchange;

		public int this[int i, int j]
		{
			get { return PlayerPrefs.GetInt(key + "_" + i + "_" + j, 0); }
			set
			{
				PlayerPrefs.SetInt(key + "_" + i + "_" + j, value);
				onchange?.Invoke(i, j, value);
			}
		}
	}

	/// <summary>A bool kept in PlayerPrefs as 0 or 1 under key.</summary>
	[Serializable]
	public class PlayerPreferenceBool
	{
		public string key;
		public event Action<bool> onchange;

		public bool val
		{
			get { return PlayerPrefs.GetInt(key, 0) != 0; }
			set
			{
				PlayerPrefs.SetInt(key, value ? 1 : 0);
				onchange?.Invoke(value);
			}
		}
	}

	[Serializable]
	public class ScriptFieldIntObservable
	{
		public IntObservable f = new IntObservable();
	}

	[Serializable]
	public class ScriptFieldPlayerPreferenceArrayInt
	{
		public PlayerPreferenceArrayInt f;

		public ScriptFieldPlayerPreferenceArrayInt(string key = "")
		{
			f = new PlayerPreferenceArrayInt { key = key };
		}
	}

	[Serializable]
	public class ScriptFieldPlayerPreferenceArray2DInt
	{
		public PlayerPreferenceArray2DInt f;

		public ScriptFieldPlayerPreferenceArray2DInt(string key = "")
		{
			f = new PlayerPreferenceArray2DInt { key = key };
		}
	}

	[Serializable]
	public class ScriptFieldPlayerPreferenceBool
	{
		public PlayerPreferenceBool f;

		public ScriptFieldPlayerPreferenceBool(string key = "")
		{
			f = new PlayerPreferenceBool { key = key };
		}
	}
}
