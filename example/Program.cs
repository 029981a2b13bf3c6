using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// The engine's part: loads scene 0 and runs one frame for each line of standard input.
// A line holds buttons held that frame ("Interact", "Mouse0", ...) and axes ("Vertical=1"),
// separated by commas; "*N" at its end repeats the frame N times; "show NAME" prints an object.
public static class Program
{
	public static void Main()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Engine.Load(0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Play(line);
		}
	}

	public static void Play(string line)
	{
		if (line.StartsWith("show "))
		{
			Show(line.Substring(5).Trim());
			return;
		}
		int frames = 1;
		int star = line.LastIndexOf('*');
		if (star >= 0)
		{
			frames = int.Parse(line.Substring(star + 1));
			line = line.Substring(0, star);
		}
		List<string> held = new List<string>();
		Dictionary<string, float> axes = new Dictionary<string, float>();
		foreach (string part in line.Split(','))
		{
			string token = part.Trim();
			int equals = token.IndexOf('=');
			if (equals >= 0) axes[token.Substring(0, equals).Trim()] = float.Parse(token.Substring(equals + 1), CultureInfo.InvariantCulture);
			else if (token.Length > 0) held.Add(token);
		}
		for (int i = 0; i < frames && !Engine.quit; i++)
		{
			Engine.Frame(held, axes);
		}
	}

	// The object's world pose, then each component with its public fields and properties.
	static void Show(string name)
	{
		GameObject o = GameObject.Find(name);
		if (o == null)
		{
			Console.WriteLine("No object named " + name);
			return;
		}
		Console.WriteLine(o.name + ": position " + o.transform.position + ", euler angles " + o.transform.eulerAngles + ", scale " + o.transform.localScale);
		foreach (Component c in o.GetComponents<Component>())
		{
			if (c is Transform) continue;
			List<string> members = new List<string>();
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public))
			{
				if (m.DeclaringType == typeof(UnityEngine.Object) || m.DeclaringType == typeof(Component)) continue;
				if (m is FieldInfo) members.Add(m.Name + " = " + Format(((FieldInfo)m).GetValue(c)));
				else if (m is PropertyInfo && ((PropertyInfo)m).GetIndexParameters().Length == 0) members.Add(m.Name + " = " + Format(((PropertyInfo)m).GetValue(c)));
			}
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", members));
		}
	}

	static string Format(object value)
	{
		if (value == null) return "null";
		if (value is UnityEngine.Object) return ((UnityEngine.Object)value).name;
		if (value is string) return "\"" + value + "\"";
		if (value is IEnumerable)
		{
			List<string> items = new List<string>();
			foreach (object item in (IEnumerable)value) items.Add(Format(item));
			return "[" + string.Join(", ", items) + "]";
		}
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
