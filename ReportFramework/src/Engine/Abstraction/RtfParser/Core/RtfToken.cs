/*
 * Plain holder for one token produced by the RTF parser: its type, its key and an optional integer
 * parameter, where HasParameter tells whether Parameter carries a value.
 */
using System;

namespace ReportFramework.Engine.Abstraction.RtfParser.Core
{
	public class RtfToken
	{
		#region [ --- Private data --- ]

		private RtfTokenType type;
		private string       key;
		private bool         hasParam;
		private int          param;

		#endregion

		#region [ --- Properties --- ]

		public RtfTokenType Type
		{
			get { return type; }
			set { type = value; }
		}

		public string Key
		{
			get { return key; }
			set { key = value; }
		}

		public bool HasParameter
		{
			get { return hasParam; }
			set { hasParam = value; }
		}

		public int Parameter
		{
			get { return param; }
			set { param = value; }
		}

		#endregion

		#region [ --- Constructors / Destructor --- ]

		/// <summary>
		/// A new token starts as type None with an empty key; Parameter defaults to 0 and
		/// HasParameter to false.
		/// </summary>
		public RtfToken()
		{
			type = RtfTokenType.None;
			key  = String.Empty;
		}

		~RtfToken()
		{
			key = null;
		}

		#endregion
	}
}
