/*
 * Stand-in for the Java types of Mono.Android that the app calls: Java.Lang.Object, which wraps a
 * value (a string, an array) as Java does, and Java.Util.Regex.Pattern.
 */
using System.Linq;

namespace Java.Lang
{
	public class Object
	{
		readonly object value;

		public Object()
		{
		}

		internal Object(object value)
		{
			this.value = value;
		}

		public static implicit operator Object(string value)
		{
			return value == null ? null : new Object(value);
		}

		public static implicit operator Object(Object[] value)
		{
			return value == null ? null : new Object(value);
		}

		public override string ToString()
		{
			var array = value as System.Array;
			return array != null ? string.Join(", ", array.Cast<object>()) : value?.ToString() ?? base.ToString();
		}
	}
}

namespace Java.Util.Regex
{
	public class Pattern
	{
		readonly System.Text.RegularExpressions.Regex regex;

		Pattern(string regex)
		{
			this.regex = new System.Text.RegularExpressions.Regex(regex);
		}

		public static Pattern Compile(string regex)
		{
			return new Pattern(regex);
		}

		/// <summary>As Java's split: the pieces between matches, trailing empty ones removed.</summary>
		public string[] Split(string input)
		{
			var pieces = regex.Split(input).ToList();
			while (pieces.Count > 1 && pieces[pieces.Count - 1].Length == 0)
				pieces.RemoveAt(pieces.Count - 1);
			return pieces.ToArray();
		}
	}
}
