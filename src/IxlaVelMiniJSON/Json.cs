/*
 * Parses JSON by recursive descent over one shared position. TryValue skips whitespace, looks at
 * the next character and hands off to the object, array, string, number or literal reader. Each
 * reader advances the position past what it reads and returns false on the first character it
 * cannot accept. Deserialize then requires nothing but whitespace after the value, so trailing
 * text makes the whole result null.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace IxlaVelMiniJSON
{
	/// <summary>
	/// A small JSON reader. Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;,
	/// numbers long (whole) or double, and true/false/null bool and null.
	/// </summary>
	public static class Json
	{
		/// <summary>
		/// The value the text holds, or null when it is not valid JSON.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			Parser parser = new Parser(json);
			object value;
			if (!parser.TryValue(out value))
			{
				return null;
			}
			parser.SkipWhite();
			// For "{} x" the object parses, but the position stops at x, so the result is null.
			return parser.AtEnd ? value : null;
		}

		sealed class Parser
		{
			readonly string text;
			/// <summary>
			/// This is the index of the next unread character; every reader leaves it just past
			/// what it consumed.
			/// </summary>
			int pos;

			public Parser(string text)
			{
				this.text = text;
			}

			public bool AtEnd
			{
				get { return pos >= text.Length; }
			}

			public void SkipWhite()
			{
				while (!AtEnd && char.IsWhiteSpace(text[pos]))
				{
					pos++;
				}
			}

			public bool TryValue(out object value)
			{
				value = null;
				SkipWhite();
				if (AtEnd)
				{
					return false;
				}
				char c = text[pos];
				if (c == '{')
				{
					return TryObject(out value);
				}
				if (c == '[')
				{
					return TryArray(out value);
				}
				if (c == '"')
				{
					string s;
					bool ok = TryString(out s);
					value = s;
					return ok;
				}
				if (c == '-' || char.IsDigit(c))
				{
					return TryNumber(out value);
				}
				// Literals are matched as a prefix only: "trueX" reads true and leaves X for the
				// caller to reject.
				if (TryWord("true"))
				{
					value = true;
					return true;
				}
				if (TryWord("false"))
				{
					value = false;
					return true;
				}
				// A null literal returns true with a null value, so callers rely on the bool, not
				// the value, to tell success.
				return TryWord("null");
			}

			bool TryWord(string word)
			{
				if (string.CompareOrdinal(text, pos, word, 0, word.Length) != 0)
				{
					return false;
				}
				pos += word.Length;
				return true;
			}

			bool TryObject(out object value)
			{
				value = null;
				Dictionary<string, object> result = new Dictionary<string, object>();
				// This skips the opening brace that TryValue has already seen.
				pos++;
				SkipWhite();
				if (!AtEnd && text[pos] == '}')
				{
					pos++;
					value = result;
					return true;
				}
				while (true)
				{
					SkipWhite();
					string key;
					if (AtEnd || text[pos] != '"' || !TryString(out key))
					{
						return false;
					}
					SkipWhite();
					if (AtEnd || text[pos] != ':')
					{
						return false;
					}
					pos++;
					object item;
					if (!TryValue(out item))
					{
						return false;
					}
					// A repeated key keeps its last value.
					result[key] = item;
					SkipWhite();
					if (AtEnd)
					{
						return false;
					}
					// After a comma the loop demands another key, so a trailing comma, as in
					// {"a":1,}, fails.
					if (text[pos] == ',')
					{
						pos++;
						continue;
					}
					if (text[pos] != '}')
					{
						return false;
					}
					pos++;
					value = result;
					return true;
				}
			}

			bool TryArray(out object value)
			{
				value = null;
				List<object> result = new List<object>();
				pos++;
				SkipWhite();
				if (!AtEnd && text[pos] == ']')
				{
					pos++;
					value = result;
					return true;
				}
				while (true)
				{
					object item;
					if (!TryValue(out item))
					{
						return false;
					}
					result.Add(item);
					SkipWhite();
					if (AtEnd)
					{
						return false;
					}
					// After a comma the next value is required, so "[1,]" fails because TryValue
					// cannot start at ']'.
					if (text[pos] == ',')
					{
						pos++;
						continue;
					}
					if (text[pos] != ']')
					{
						return false;
					}
					pos++;
					value = result;
					return true;
				}
			}

			bool TryString(out string value)
			{
				value = null;
				StringBuilder result = new StringBuilder();
				pos++;
				while (!AtEnd)
				{
					// Characters other than the quote and the backslash, raw control characters
					// included, are copied as they are.
					char c = text[pos++];
					if (c == '"')
					{
						value = result.ToString();
						return true;
					}
					if (c != '\\')
					{
						result.Append(c);
						continue;
					}
					if (AtEnd)
					{
						return false;
					}
					char e = text[pos++];
					switch (e)
					{
					case '"': result.Append('"'); break;
					case '\\': result.Append('\\'); break;
					case '/': result.Append('/'); break;
					case 'b': result.Append('\b'); break;
					case 'f': result.Append('\f'); break;
					case 'n': result.Append('\n'); break;
					case 'r': result.Append('\r'); break;
					case 't': result.Append('\t'); break;
					case 'u':
						int code;
						if (pos + 4 > text.Length || !int.TryParse(text.Substring(pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
						{
							return false;
						}
						result.Append((char)code);
						pos += 4;
						break;
					default:
						return false;
					}
				}
				return false;
			}

			bool TryNumber(out object value)
			{
				value = null;
				int start = pos;
				// This scans a run of number-like characters without checking their order; the
				// parses below decide validity, so "1-2" fails.
				while (!AtEnd && "+-0123456789.eE".IndexOf(text[pos]) >= 0)
				{
					pos++;
				}
				string number = text.Substring(start, pos - start);
				long whole;
				// A whole number that fits a long becomes a long, so "12" gives 12L. "12.0", "1e3"
				// or an integer beyond the range of long falls through to double.
				if (number.IndexOfAny(new char[] { '.', 'e', 'E' }) < 0 && long.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out whole))
				{
					value = whole;
					return true;
				}
				double real;
				if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
				{
					value = real;
					return true;
				}
				return false;
			}
		}
	}
}
