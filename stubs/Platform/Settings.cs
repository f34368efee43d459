// Stand-in for the platform's configuration: one XML settings file (the module's Settings.xml)
// with the database path, the user and the rights granted, the batch manager's default server and
// the configuration enums. Not the real platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Welririx.Core.Business;

namespace Welririx.Core
{
	public class Settings
	{
		private static Settings s_Current;
		private XElement m_Root;
		private string m_Folder;

		public static Settings Current
		{
			get
			{
				if (s_Current == null)
				{
					s_Current = Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml"));
				}
				return s_Current;
			}
			set { s_Current = value; }
		}

		public static Settings Load(string p_Path)
		{
			return new Settings { m_Root = XElement.Load(p_Path), m_Folder = Path.GetDirectoryName(Path.GetFullPath(p_Path)) };
		}

		private string Resolve(string p_Path, string p_Default)
		{
			return Path.Combine(m_Folder, string.IsNullOrEmpty(p_Path) ? p_Default : p_Path);
		}

		private string Attribute(string p_Element, string p_Attribute)
		{
			XElement element = m_Root.Element(p_Element);
			return element == null ? null : (string)element.Attribute(p_Attribute);
		}

		public string DatabasePath { get { return Resolve(Attribute("Database", "path"), "water.db"); } }

		public string SchemaPath { get { return Resolve(Attribute("Database", "schema"), "Schema.sql"); } }

		public string UserName { get { return Attribute("User", "name") ?? NullDefault.StringDefault; } }

		public ISet<int> Rights
		{
			get
			{
				return new HashSet<int>((Attribute("User", "rights") ?? "").Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(Converter.CastToInt));
			}
		}

		public int DefaultBatchServer { get { return Converter.CastToInt(Attribute("BatchManager", "defaultServer")); } }

		/// <summary>The id and value pairs of one enum of a configuration, in file order; null when absent.</summary>
		public IList<KeyValuePair<string, string>> GetEnum(string p_Config, string p_Enum)
		{
			XElement config = m_Root.Elements("Config").FirstOrDefault(e => (string)e.Attribute("name") == p_Config);
			XElement element = config == null ? null : config.Elements("Enum").FirstOrDefault(e => (string)e.Attribute("id") == p_Enum);
			if (element == null) return null;
			return element.Elements("Value").Select(v => new KeyValuePair<string, string>((string)v.Attribute("id"), (string)v.Attribute("value"))).ToList();
		}
	}
}

namespace Welririx.Core.ConfigurationNew
{
	public class ValueConfigElement
	{
		public string ID { get; set; }
		public string Value { get; set; }
	}

	public class EnumConfigElement
	{
		public List<ValueConfigElement> Enums { get; } = new List<ValueConfigElement>();
	}

	public class ConfigSection
	{
		private readonly string m_Name;
		public ConfigSection(string p_Name) { m_Name = p_Name; }

		public EnumConfigElement GetEnumElement(string p_Id)
		{
			IList<KeyValuePair<string, string>> values = Settings.Current.GetEnum(m_Name, p_Id);
			if (values == null) return null;
			EnumConfigElement element = new EnumConfigElement();
			element.Enums.AddRange(values.Select(v => new ValueConfigElement { ID = v.Key, Value = v.Value }));
			return element;
		}
	}

	public class ConfigBase
	{
		public ConfigSection Config { get; protected set; }
	}

	public static class ConfigContext
	{
		public static ConfigBase GetConfig(string p_Name)
		{
			if (p_Name == "MeterManagement") return new Derived.MeterManagement.MeterManagementConfig();
			return new ConfigBase();
		}
	}
}

namespace Welririx.Core.ConfigurationNew.Derived.MeterManagement
{
	public class MeterManagementConfig : ConfigBase
	{
		public MeterManagementConfig() { Config = new ConfigSection("MeterManagement"); }
	}
}
