/*
 * Serializable action kinds; None is zero, so an unset field reads as None.
 */
using System;

namespace ReportFramework.Engine.Abstraction.Actions
{
	[Serializable]
	public enum AbstractActionType
	{
		None = 0,
		HighlightNote = 1,
		REDIRECT = 2,
		ShowHide = 3,
	}
}
