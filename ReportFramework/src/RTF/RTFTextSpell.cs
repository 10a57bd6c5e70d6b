/*
 * Holds a pair of strings, a left word and a right word, fixed at construction and exposed
 * read-only.
 */
using System;

namespace ReportFramework.RTF
{
	public struct RTFTextSpell
	{
		private string _leftWord;
		private String _rightWord;

		public string LeftWord
		{
			get
			{
				return _leftWord;
			}
		}

		public String RightWord
		{
			get
			{
				return _rightWord;
			}
		}

		public RTFTextSpell(string _left, string _right)
		{
			_leftWord = _left;
			_rightWord = _right;
		}
	}
}
