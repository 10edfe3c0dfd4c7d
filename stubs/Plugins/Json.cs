// Stand-in for the Prime31 JSON helpers: Json.encode writes dictionaries, lists, strings, numbers and booleans as JSON
// text; JsonObject is the object the plugin's graph results come as; Utils.logObject logs an object as JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Prime31
{
	/// <summary>A JSON object as the plugin hands it over: names to values (strings, numbers, booleans, lists, objects).</summary>
	public class JsonObject : Dictionary<string, object>
	{
	}

	public static class Json
	{
		public static string encode(object obj)
		{
			StringBuilder text = new StringBuilder();
			Write(text, obj);
			return text.ToString();
		}

		static void Write(StringBuilder text, object value)
		{
			if (value == null)
			{
				text.Append("null");
			}
			else if (value is string || value is char)
			{
				WriteString(text, value.ToString());
			}
			else if (value is bool)
			{
				text.Append((bool)value ? "true" : "false");
			}
			else if (value is IDictionary)
			{
				text.Append('{');
				bool first = true;
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					if (!first)
					{
						text.Append(',');
					}
					first = false;
					WriteString(text, Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
					text.Append(':');
					Write(text, entry.Value);
				}
				text.Append('}');
			}
			else if (value is IEnumerable)
			{
				text.Append('[');
				bool first = true;
				foreach (object item in (IEnumerable)value)
				{
					if (!first)
					{
						text.Append(',');
					}
					first = false;
					Write(text, item);
				}
				text.Append(']');
			}
			else if (value is float)
			{
				text.Append(((float)value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value is double)
			{
				text.Append(((double)value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value.GetType().IsPrimitive || value is decimal)
			{
				text.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			}
			else
			{
				WriteString(text, value.ToString());
			}
		}

		static void WriteString(StringBuilder text, string s)
		{
			text.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': text.Append("\\\""); break;
					case '\\': text.Append("\\\\"); break;
					case '\b': text.Append("\\b"); break;
					case '\f': text.Append("\\f"); break;
					case '\n': text.Append("\\n"); break;
					case '\r': text.Append("\\r"); break;
					case '\t': text.Append("\\t"); break;
					default:
						if (c < ' ')
						{
							text.Append("\\u").Append(((int)c).ToString("x4"));
						}
						else
						{
							text.Append(c);
						}
						break;
				}
			}
			text.Append('"');
		}
	}

	public static class Utils
	{
		/// <summary>Logs the object (a dictionary, a list or a value) as JSON text.</summary>
		public static void logObject(object obj)
		{
			Debug.Log(Json.encode(obj));
		}
	}
}
