using System;
using System.Globalization;

namespace ReportFramework.Engine.Abstraction.RtfParser.Core
{
	/// <summary>
	/// Splits an RTF text into tokens: group start and end, keywords (control words with their
	/// parameter), controls (control symbols; \'hh carries the byte as parameter) and plain text.
	/// </summary>
	public class RtfLex
	{
		#region [ --- Private data --- ]

		private readonly string rtf;
		private int pos;

		#endregion

		#region [ --- Constructors --- ]

		public RtfLex(string rtfText)
		{
			rtf = rtfText ?? String.Empty;
			pos = 0;
		}

		#endregion

		#region [ --- Public methods --- ]

		public RtfToken NextToken()
		{
			RtfToken token = new RtfToken();

			while (pos < rtf.Length && (rtf[pos] == '\r' || rtf[pos] == '\n'))
				pos++;

			if (pos >= rtf.Length)
			{
				token.Type = RtfTokenType.Eof;
				return token;
			}

			char c = rtf[pos];
			switch (c)
			{
				case '{':
					pos++;
					token.Type = RtfTokenType.GroupStart;
					break;
				case '}':
					pos++;
					token.Type = RtfTokenType.GroupEnd;
					break;
				case '\\':
					pos++;
					ParseKeyword(token);
					break;
				default:
					int start = pos;
					while (pos < rtf.Length && "{}\\\r\n".IndexOf(rtf[pos]) < 0)
						pos++;
					token.Type = RtfTokenType.Text;
					token.Key = rtf.Substring(start, pos - start);
					break;
			}
			return token;
		}

		#endregion

		#region [ --- Private methods --- ]

		private void ParseKeyword(RtfToken token)
		{
			if (pos >= rtf.Length)
			{
				token.Type = RtfTokenType.Eof;
				return;
			}

			char c = rtf[pos];
			if (!IsLetter(c))
			{
				pos++;
				token.Type = RtfTokenType.Control;
				token.Key = c.ToString();
				if (c == '\'' && pos + 2 <= rtf.Length)
				{
					token.HasParameter = true;
					token.Parameter = Int32.Parse(rtf.Substring(pos, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
					pos += 2;
				}
				return;
			}

			int start = pos;
			while (pos < rtf.Length && IsLetter(rtf[pos]))
				pos++;
			token.Type = RtfTokenType.Keyword;
			token.Key = rtf.Substring(start, pos - start);

			int numStart = pos;
			if (pos < rtf.Length && rtf[pos] == '-')
				pos++;
			int digits = pos;
			while (pos < rtf.Length && Char.IsDigit(rtf[pos]))
				pos++;
			if (pos > digits)
			{
				token.HasParameter = true;
				token.Parameter = Int32.Parse(rtf.Substring(numStart, pos - numStart), CultureInfo.InvariantCulture);
			}
			else
			{
				pos = numStart;
			}

			// a space ends the keyword and belongs to it
			if (pos < rtf.Length && rtf[pos] == ' ')
				pos++;
		}

		private static bool IsLetter(char c)
		{
			return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
		}

		#endregion
	}
}
