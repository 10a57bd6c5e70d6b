/*
 * Holds one float padding amount per side, each read and written through its own property; the
 * parameterless constructor starts every side at zero.
 */
using System;

namespace ReportFramework.Engine.Abstraction.Utils
{
    [Serializable]
    public class PaddingF
    {
        private float _bottom;
        private float _top;
        private float _right;
        private float _left;

        public PaddingF()
        {
            _bottom = 0;
            _top = 0;
            _left = 0;
            _right = 0;
        }

        /// <summary>
        /// Arguments come in the order bottom, top, right, left, so new PaddingF(1, 2, 3, 4) gives
        /// Bottom 1, Top 2, Right 3, Left 4.
        /// </summary>
        public PaddingF(float bottom,float top,float right,float left)
        {
            _bottom=bottom;
            _top = top;
            _left = left;
            _right = right;
        }

        public float Bottom
        {
            set { _bottom = value; }
            get { return _bottom; }
        }

        public float Top
        {
            set { _top = value; }
            get { return _top; }
        }

        public float Left
        {
            set { _left = value; }
            get { return _left; }
        }

        public float Right
        {
            set { _right = value; }
            get { return _right; }
        }

        public static readonly PaddingF Empty = new PaddingF(0, 0, 0, 0);
    }
}
