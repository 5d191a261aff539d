using System;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, no saved data and a fixed random seed.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Quit();
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(7);
	}

	/// <summary>An object built inactive, as a scene file builds it before its fields are set.</summary>
	protected static GameObject Inactive(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null)
			go.transform.SetParent(parent);
		return go;
	}

	/// <summary>An active object with one component, whose fields are set before it wakes.</summary>
	protected static T Make<T>(Action<T> setup = null, Transform parent = null) where T : Component
	{
		GameObject go = Inactive(typeof(T).Name, parent);
		T c = go.AddComponent<T>();
		if (setup != null)
			setup(c);
		go.SetActive(true);
		return c;
	}

	protected static void Run(float seconds, float dt = 0.02f)
	{
		for (int i = (int)Math.Round(seconds / dt); i > 0; i--)
			Engine.Frame(dt);
	}

	protected static void Near(float expected, float actual, float tolerance = 0.01f)
	{
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + " but was " + actual);
	}
}
