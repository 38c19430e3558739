// Stand-in for the Unity engine's assets: Resources.Load of text assets and of prefabs, which are
// plain-text views (`Path/Under/Root: Comp1 Comp2(field=value, field=Child/Path)`).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			GameObject go;
			if (prefabs.TryGetValue(path, out go))
				return go;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".prefab"))
			{
				go = Prefab.Build(File.ReadAllLines(file + ".prefab"), Path.GetFileName(path));
				go.transform.Unlink();
				return prefabs[path] = go;
			}
			// Only .txt and .json become text assets here; Unity also loads other text files such
			// as .bytes, .csv and .xml.
			foreach (string ext in new[] { ".txt", ".json" })
			{
				if (File.Exists(file + ext))
				{
					// Each call builds a new TextAsset here, whereas Unity hands back the same
					// loaded asset.
					return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ext) };
				}
			}
			return null;
		}
	}

	static class Prefab
	{
		static Dictionary<string, Type> types = new Dictionary<string, Type>();

		// Builds the whole tree and assigns the members; nothing is awoken here.
		internal static GameObject Build(string[] lines, string name)
		{
			bool was = Engine.building;
			Engine.building = true;
			GameObject root = new GameObject(name);
			root.prefab = lines;
			List<(Component, string, string)> sets = new List<(Component, string, string)>();
			foreach (string line in lines)
			{
				if (line.Trim() == "" || line.TrimStart()[0] == '#')
					continue;
				int colon = line.IndexOf(':');
				List<string> tokens = Split(line.Substring(colon + 1), ' ');
				Transform t = root.transform;
				string[] path = line.Substring(0, colon).Trim().Split('/', StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < path.Length; i++)
				{
					Transform child = t.Find(path[i]);
					if (child == null)
					{
						bool placed = i == path.Length - 1 && tokens.Count > 0 && tokens[0][0] == '@';
						child = (placed ? Build(((GameObject)Resources.Load(tokens[0].Substring(1))).prefab, path[i]) : new GameObject(path[i])).transform;
						child.parent = t;
					}
					t = child;
				}
				foreach (string token in tokens)
				{
					if (token[0] == '@')
						continue;
					int open = token.IndexOf('(');
					Type type = Find(open < 0 ? token : token.Substring(0, open));
					Component c = type == typeof(Transform) ? t : t.gameObject.AddComponent(type);
					if (open >= 0)
					{
						foreach (string arg in Split(token.Substring(open + 1, token.LastIndexOf(')') - open - 1), ','))
						{
							int eq = arg.IndexOf('=');
							sets.Add((c, arg.Substring(0, eq).Trim(), arg.Substring(eq + 1).Trim().Trim('"')));
						}
					}
				}
			}
			foreach ((Component c, string member, string value) in sets)
				Set(c, member, value, root);
			Engine.building = was;
			return root;
		}

		// Splits on sep outside parentheses and double quotes, dropping empty parts.
		static List<string> Split(string s, char sep)
		{
			List<string> parts = new List<string>();
			StringBuilder b = new StringBuilder();
			int depth = 0;
			bool quoted = false;
			foreach (char ch in s + sep)
			{
				if (ch == sep && !quoted && depth == 0)
				{
					if (b.ToString().Trim() != "")
						parts.Add(b.ToString().Trim());
					b.Clear();
					continue;
				}
				quoted ^= ch == '"';
				depth += quoted ? 0 : ch == '(' ? 1 : ch == ')' ? -1 : 0;
				b.Append(ch);
			}
			return parts;
		}

		static Type Find(string name)
		{
			Type type;
			if (!types.TryGetValue(name, out type))
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					type = type ?? a.GetType(name) ?? a.GetType("UnityEngine." + name);
				types[name] = type ?? throw new TypeLoadException("no component type " + name);
			}
			return type;
		}

		static void Set(Component c, string member, string value, GameObject root)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(member, flags);
				PropertyInfo p = t.GetProperty(member, flags);
				if (f != null || p != null)
				{
					Type type = f != null ? f.FieldType : p.PropertyType;
					Transform at = root.transform.Find(value);
					object v = type == typeof(GameObject) ? at.gameObject
						: typeof(Component).IsAssignableFrom(type) ? at.GetComponent(type)
						: type.IsEnum ? Enum.Parse(type, value)
						: Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
					if (f != null)
						f.SetValue(c, v);
					else
						p.SetValue(c, v);
					return;
				}
			}
			throw new MissingMemberException(c.GetType().Name, member);
		}
	}
}
