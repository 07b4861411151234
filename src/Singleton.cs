/*
 * A generic component singleton: it keeps one static instance per T and, when none is alive, adds
 * a T component to a single persistent "-SingletonManager" GameObject. It can also run an action
 * once a coroutine has finished.
 */
using UnityEngine;
using System.Collections;
using System;

public class Singleton<T> : MonoBehaviour where T : class
{
	protected static T _instance;
	/// <summary>
	/// かならずこれを、コンストラクタの一番最初に記述
	/// </summary>	
	public Singleton()
	{
		// Every constructed component overwrites the stored instance, so the most recently created
		// one wins.
		_instance = this as T;
	}
	/// <summary>
	/// Instanceコンポーネントがなかったなら@Instance自動追加、あったらそれを返す
	/// </summary>
	/// <value>The instance.</value>
	public static T Instance
	{
		get
		{ 
			// The cast to UnityEngine.Object makes this check use Unity's null comparison, so a
			// destroyed component also counts as missing.
			if (_instance as UnityEngine.Object == null)
			{
				_instance = SingletonManager.gameObject.AddComponent(typeof(T)) as T;
			}
			return _instance;
		}
	}
	public static void Instantiate()
	{
		_instance = Instance;
	
	}

	public void ExecuteAfterCoroutine(IEnumerator coroutine, Action action)
	{
		StartCoroutine(ExecuteAfterCoroutineActual(coroutine, action));
	}
	
	public IEnumerator ExecuteAfterCoroutineActual(IEnumerator coroutine, Action action)
	{
		// Waits for the inner coroutine to complete before the action runs.
		yield return StartCoroutine(coroutine);
		
		action();
	}
}

public class SingletonManager
{	
	private static GameObject _gameObject = null;
	/// <summary>
	/// simpleton自動追加用のgameObject
	/// </summary>
	public static GameObject gameObject
	{
		get
		{
			if (_gameObject == null)
			{
				_gameObject = new GameObject("-SingletonManager");
				// The host object survives scene loads, so singletons created on it persist.
				GameObject.DontDestroyOnLoad(_gameObject);
			}
			return _gameObject;
		}
	}
}
