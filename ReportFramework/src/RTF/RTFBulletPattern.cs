/*
 * Read-only record of a bullet pattern string with its bullet type and style; all three are set
 * once by the constructor and exposed through getters only.
 */
namespace ReportFramework.RTF
{
	public class RTFBulletPattern{

		#region Private Member Variables
		private string _pattern;
		private RTFBulletStyle _bulletStyle;
		private RTFBulletType _bulletType;
		#endregion

		#region Constructor
		/// <summary>
		/// Values are stored as given, so a null pattern stays null.
		/// </summary>
		public RTFBulletPattern(string pattern, RTFBulletType type, RTFBulletStyle style){

			this._pattern = pattern;
			this._bulletType = type;
			this._bulletStyle = style;
		}
		#endregion

		#region Properties

		public string Pattern{
			get{ return _pattern; }
		}

		public RTFBulletStyle BulletStyle{
			get{ return _bulletStyle; }
		}

		public RTFBulletType BulletType{
			get{ return _bulletType; }
		}

		#endregion
	}
}
