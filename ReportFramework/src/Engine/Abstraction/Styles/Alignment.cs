/*
 * Holds a text alignment as an int of bit flags and answers whether each flag is set. Center
 * combines the horizontal and vertical center bits.
 */
using System;

namespace ReportFramework.Engine.Abstraction.Styles {

	[Serializable]
	public class Alignment {
		/// <summary>
		/// 0x60 is VCenter | HCenter, so AlignCenter sets both center bits.
		/// </summary>
		public const byte Center = 0x60;
		public const byte VCenter = 0x40;
		public const byte HCenter = 0x20;
		public const byte Justify = 0x10;
		public const byte Bottom = 0x08;
		public const byte Right = 0x04;
		public const byte Left = 0x02;
		public const byte Top = 0x01;

		private int _position = 0;

		public Alignment() {
		}

		public Alignment(int alignFlags) {
			_position = alignFlags;
		}

		public Alignment(HAlignment horizontal, VAlignment vertical) {
			_position = (int)horizontal | (int)vertical;
		}

		/// <summary>
		/// Horizontal flags, to be joined with a vertical one.
		/// </summary>
		public enum HAlignment {
			Left = Alignment.Left,
			Center = Alignment.HCenter,
			Right = Alignment.Right,
		}

		/// <summary>
		/// Vertical flags, to be joined with a horizontal one.
		/// </summary>
		public enum VAlignment {
			Top = Alignment.Top,
			Middle = Alignment.VCenter,
			Bottom = Alignment.Bottom,
		}

		~Alignment() {
		}

		/// <summary>
		/// True if any bit of value is set in position, so passing Center matches either center
		/// bit.
		/// </summary>
		public static bool Is(int position, byte value) {
			return ((position & value) != 0);
		}

		public static Alignment AlignCenter() {
			return new Alignment(Alignment.Center);
		}

		public static Alignment AlignLeft() {
			return new Alignment(Alignment.Left);
		}

		public static Alignment AlignJustify() {
			return new Alignment(Alignment.Justify);
		}

		public bool IsTop {
			get {
				return ((_position & Alignment.Top) != 0);
			}
		}

		public bool IsLeft {
			get {
				return ((_position & Alignment.Left) != 0);
			}
		}

		public bool IsRight {
			get {
				return ((_position & Alignment.Right) != 0);
			}
		}

		public bool IsBottom {
			get {
				return ((_position & Alignment.Bottom) != 0);
			}
		}

		public bool IsJustify {
			get {
				return ((_position & Alignment.Justify) != 0);
			}
		}

		/// <summary>
		/// True when either center bit is set, not only when both are set.
		/// </summary>
		public bool IsCenter {
			get {
				return ((_position & Alignment.Center) != 0);
			}
		}

		public bool IsHCenter {
			get {
				return ((_position & Alignment.HCenter) != 0);
			}
		}

		public bool IsVCenter {
			get {
				return ((_position & Alignment.VCenter) != 0);
			}
		}

		public int Position {
			get {
				return (_position);
			}
			// Replaces every flag at once; no check limits the value to the defined bits.
			set {
				_position = value;
			}
		}

	}

}
