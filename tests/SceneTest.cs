using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, with the engine and the scripts' statics reset.</summary>
public abstract class SceneTest
{
	static readonly List<(FieldInfo field, object value)> statics = typeof(LoadGame).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.IsGenericTypeDefinition)
		.Select(f => (f, f.GetValue(null))).ToList();

	protected SceneTest()
	{
		Engine.Reset();
		foreach (var (field, value) in statics) field.SetValue(null, value);
	}

	protected static GameObject Boat => GameObject.FindWithTag("CaptainBoat");

	protected static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) =>
		Assert.True((expected - actual).magnitude < within, $"{expected} != {actual}");

	protected static void Press(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.SetMouseButton(0, true);
	}

	/// <summary>The mouse where a player camera's ray (at rest, 60 degrees, 4:3) meets camera-space (x, y, 1).</summary>
	protected static void Mouse(float x, float y) => Input.mousePosition = new Vector3(512 + 665.1f * x, 384 + 665.1f * y, 0);

	/// <summary>A press at camera-space (x, y, 1), where level 1 puts its touch buttons, and its frame.</summary>
	protected static void Down(float x, float y)
	{
		Mouse(x, y);
		Input.SetMouseButton(0, true);
		Engine.Frame();
	}

	protected static void Up()
	{
		Input.SetMouseButton(0, false);
		Engine.Frame();
	}

	/// <summary>A press and a release at the screen point, a frame each.</summary>
	protected static void Click(float x, float y)
	{
		Press(x, y);
		Engine.Frame();
		Up();
	}

	/// <summary>Level 1 built and its first frame run (every Start called).</summary>
	protected static void Level1()
	{
		Scene.Level1();
		Engine.Frame();
	}
}
