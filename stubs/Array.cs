// A plain stand-in for UnityScript's Array, not the real one: only what the game's scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang {

public class Array : IEnumerable {
	readonly List<object> items = new List<object>();

	public int length => items.Count;

	public void Push(object value) => items.Add(value);

	public void Clear() => items.Clear();

	// A typed array of what was pushed.
	public System.Array ToBuiltin(System.Type type) {
		var builtin = System.Array.CreateInstance(type, items.Count);
		for (int i = 0; i < items.Count; i++) builtin.SetValue(items[i], i);
		return builtin;
	}

	public IEnumerator GetEnumerator() => items.GetEnumerator();
}

}
