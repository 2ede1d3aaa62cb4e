// Stand-in of the runtime library of the engine's script language (UnityScript.Lang) and the
// engine's editor attribute.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}

namespace UnityScript.Lang
{
	/// <summary>The script language's growable array of items of any type.</summary>
	public class Array
	{
		readonly object[] items;
		Array(object[] items) { this.items = items; }

		public int length => items.Length;
		public object this[int index] { get => items[index]; set => items[index] = value; }

		public static implicit operator Array(System.Array builtin)
		{
			var items = new object[builtin.Length];
			builtin.CopyTo(items, 0);
			return new Array(items);
		}

		/// <summary>A built-in array of the type; empty items become the type's default.</summary>
		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, items.Length);
			for (int i = 0; i < items.Length; i++)
				if (items[i] != null) result.SetValue(items[i], i);
			return result;
		}
	}
}
