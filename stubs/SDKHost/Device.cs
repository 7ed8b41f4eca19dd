// Stand-in for the field device behind the SDK host: its variables, their values and the attributes
// that the host's attribute observers answer, read from a plain text file in the device folder.
//
// File format of <device folder>/Device.values (one block per variable; '#' starts a comment line):
//
//   [NAME]                the variable NAME (as the modules and Dianav.xml name it)
//   type = int            the type of its value: int, uint, float, double, string, bool, date, enum, bitenum
//                         (enum and bitenum values are integers; the default type is string)
//   value = 12            the value                            (observer attribute 1, SDK_STD_ACTUAL_VALUE)
//   handling = 3          read/write handling, integer          (2)
//   unit = mbar           unit text                             (3)
//   enumitems = 0:|1:     enum items, '|'-separated strings     (4)
//   validenums = 0,1,2    valid enum ids, ','-separated ints    (5, SDK_STDO_VALIDENUMLIST)
//   validenumsex = 0:|1:  valid enum items "id:DDSTRING", '|'-separated strings (6, SDK_STDO_VALIDENUMLISTEX)
//   menuitemsext = ...    text (7)        std = ...        text (8)          trigger = 0     integer (9)
//   format = %.2f         display format text                   (10)
//   label = PV_LABEL      label reference, the DD string that selects a conditional text (11)
//   enumlabel = 0:a|1:b   enum item labels "id:label", '|'-separated strings (12, SDKA_OBSERVE_ENUM_ITEM_LABEL)
//   vartype = 3           integer (13)      validity = 1    integer (14)
//   bitenum = ...         text (15)       visible = 1      integer (16)      state = 0       integer (17)
//   valuestate = 0        integer (18)
//   KEY.BUS = ...         KEY's attribute on bus BUS alone (HART or PROFIBUS), in place of KEY on that bus;
//                         for instance enumlabel.HART = 0:Good
//   KEY.LANG = ...        KEY's attribute in language LANG alone (the host's --lang, for instance de), in place of KEY
//   KEY.BUS.LANG = ...    both; on HART in German, enumlabel.HART.de = 0:Gut wins over enumlabel.HART and enumlabel
//                         (the key with more qualifiers wins; of two alike, the later line)
//
// An attribute not given has no value, and its observers hear nothing until it is set.
// Menus: the MENU_DEC ids of Dianav.xml in the same folder are the device's menus (WriteValue's menu).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace SDKHost
{
	/// <summary>
	/// The device's variables. Set converts a value to the attribute's kind, stores it and raises
	/// Changed on the calling thread.
	/// </summary>
	public partial class Device
	{
		public const string ValuesFileName = "Device.values";
		public const int ValueAttribute = 1;

		/// <summary>File keys of the attributes, by observer attribute id (enumSDKStdAttributeObserver).</summary>
		public static readonly string[] AttributeKeys =
		{
			null, "value", "handling", "unit", "enumitems", "validenums", "validenumsex", "menuitemsext", "std",
			"trigger", "format", "label", "enumlabel", "vartype", "validity", "bitenum", "visible", "state", "valuestate",
		};

		private class Variable
		{
			public string Type = "string";
			public Dictionary<int, object> Attributes = new Dictionary<int, object>();
		}

		private readonly Dictionary<string, Variable> _Variables = new Dictionary<string, Variable>();
		private readonly HashSet<string> _Menus = new HashSet<string>();
		private readonly object _Lock = new object();

		public delegate void ChangedHandler(string name, int attribute, object value);
		public event ChangedHandler Changed;

		public string Folder { get; private set; }
		/// <summary>The bus the device is reached over (HART or PROFIBUS).</summary>
		public string Bus { get; private set; }
		/// <summary>The language the host runs in (its LanguageIdentifier).</summary>
		public string Language { get; private set; }

		public Device(string folder, string bus, string language)
		{
			Folder = Path.GetFullPath(folder).TrimEnd('/');
			Bus = bus;
			Language = language;
			Load(File.ReadAllLines(Path.Combine(Folder, ValuesFileName)), bus.ToLowerInvariant(), language.ToLowerInvariant());

			string dianav = Path.Combine(Folder, "Dianav.xml");
			if (File.Exists(dianav))
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(dianav);
				foreach (XmlAttribute id in doc.SelectNodes("//MENU_DEC/@MENU_ID"))
					_Menus.Add(id.Value);
				AddMenuContents(doc);
			}
		}

		private void Load(string[] lines, string bus, string language)
		{
			Variable variable = null;
			List<Tuple<int, Variable, int, string>> qualified = new List<Tuple<int, Variable, int, string>>();
			foreach (string raw in lines)
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					variable = new Variable();
					_Variables[line.Substring(1, line.Length - 2).Trim()] = variable;
					continue;
				}
				int equal = line.IndexOf('=');
				if (variable == null || equal < 0)
					throw new FormatException(ValuesFileName + ": not a [NAME] or key = value line: " + line);
				string key = line.Substring(0, equal).Trim().ToLowerInvariant();
				string text = line.Substring(equal + 1).Trim();
				string[] parts = key.Split('.');
				if (parts.Length > 1)
				{
					int attribute = AttributeOf(parts[0]);
					if (parts.Skip(1).All(part => part == bus || part == language))
						qualified.Add(Tuple.Create(parts.Length, variable, attribute, text));
					continue;
				}
				if (key == "type")
					variable.Type = text.ToLowerInvariant();
				else
					variable.Attributes[AttributeOf(key)] = text;
			}
			// A key for this bus or language wins over its plain key, whichever line comes first.
			foreach (Tuple<int, Variable, int, string> given in qualified.OrderBy(given => given.Item1))
				given.Item2.Attributes[given.Item3] = given.Item4;
			// Values are converted once all types are known.
			foreach (Variable v in _Variables.Values)
				foreach (int attribute in new List<int>(v.Attributes.Keys))
					v.Attributes[attribute] = Convert(v, attribute, v.Attributes[attribute]);
		}

		/// <summary>The attribute id of a file key; throws on an unknown key.</summary>
		public static int AttributeOf(string key)
		{
			int attribute = Array.IndexOf(AttributeKeys, key.ToLowerInvariant());
			if (attribute < 1)
				throw new FormatException("unknown device attribute: " + key);
			return attribute;
		}

		public bool Has(string name)
		{
			lock (_Lock)
				return name != null && _Variables.ContainsKey(name);
		}

		public bool IsMenu(string name)
		{
			return name != null && _Menus.Contains(name);
		}

		/// <summary>The attribute's value, or null when the variable or attribute has none.</summary>
		public object Get(string name, int attribute)
		{
			lock (_Lock)
			{
				Variable variable;
				object value;
				if (name != null && _Variables.TryGetValue(name, out variable) && variable.Attributes.TryGetValue(attribute, out value))
					return value;
				return null;
			}
		}

		/// <summary>Stores the value, converted to the attribute's kind, and tells the observers.</summary>
		public void Set(string name, int attribute, object value)
		{
			object converted;
			lock (_Lock)
			{
				Variable variable;
				if (!_Variables.TryGetValue(name, out variable))
					throw new ArgumentException("the device has no variable " + name);
				converted = Convert(variable, attribute, value);
				variable.Attributes[attribute] = converted;
			}
			ChangedHandler changed = Changed;
			if (changed != null)
				changed(name, attribute, converted);
		}

		/// <summary>Handles a "set VAR VALUE" or "set VAR.attribute VALUE" line; returns false on other lines.</summary>
		public bool Command(string line)
		{
			string[] parts = line.Trim().Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length < 2 || parts[0] != "set")
				return false;
			string name = parts[1];
			int attribute = ValueAttribute;
			int dot = name.LastIndexOf('.');
			if (dot > 0 && Array.IndexOf(AttributeKeys, name.Substring(dot + 1).ToLowerInvariant()) > 0)
			{
				attribute = AttributeOf(name.Substring(dot + 1));
				name = name.Substring(0, dot);
			}
			Set(name, attribute, parts.Length > 2 ? parts[2] : "");
			return true;
		}

		private static object Convert(Variable variable, int attribute, object value)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			string text = value as string;
			switch (AttributeKeys[attribute])
			{
				case "value":
					switch (variable.Type)
					{
						case "int": case "enum": case "bitenum": return System.Convert.ToInt32(value, inv);
						case "uint": return System.Convert.ToUInt32(value, inv);
						case "float": return System.Convert.ToSingle(value, inv);
						case "double": return System.Convert.ToDouble(value, inv);
						case "bool": return text != null ? text == "1" || text.ToLowerInvariant() == "true" : System.Convert.ToBoolean(value, inv);
						case "date": return System.Convert.ToDateTime(value, inv);
						default: return System.Convert.ToString(value, inv);
					}
				case "validenums":
					if (text == null)
						return value;
					return Array.ConvertAll(text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries), s => int.Parse(s.Trim(), inv));
				case "enumitems":
				case "validenumsex":
				case "enumlabel":
					if (text == null)
						return value;
					return text.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
				case "handling": case "trigger": case "vartype": case "validity": case "visible": case "state": case "valuestate":
					return System.Convert.ToInt32(value, inv);
				default:
					return System.Convert.ToString(value, inv);
			}
		}
	}
}
