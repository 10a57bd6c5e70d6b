/*
 * Bullet kinds numbered from one, so a default zero matches no named member.
 */
namespace ReportFramework.RTF
{
	public enum RTFBulletType
	{
		Normal = 1,
		Number = 2,
		LowerCaseLetter = 3,
		UpperCaseLetter = 4,
		EnDash = 5,
		None = 6,
	}
}
