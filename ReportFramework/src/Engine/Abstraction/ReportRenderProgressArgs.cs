/*
 * An event argument that carries render progress as an integer percentage. The constructor sets it
 * and it stays writable afterwards; no range check is made on the value.
 */
using ReportFramework.Engine.Abstraction.Components;
using System;

namespace ReportFramework.Engine.Abstraction
{
    public class ReportRenderProgressArgs : EventArgs
    {
        private int _percentage;

        public ReportRenderProgressArgs(int percentage)
        {
	        _percentage = percentage;
        }

        #region Getters & Setters

        public int Percentage
        {
            get { return _percentage; }
            set { _percentage = value; }
        }

        #endregion Getters & Setters
    }
}
