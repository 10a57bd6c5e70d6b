namespace ReportFramework.RTF
{
	public enum RTFBulletStyle
	{
		RightParenthesis = 1,	//1. "nu=1 {\pntxta .}"
		DoubleParenthesis = 2,	//2. "nu=2 {\pntxta )}"
		Period = 3,				//3. "nu=3 {\pntxta .}"
		Plain = 4,				//4. "nu=3 {\pntxta }"
		None = 5,				//5. "nu=200 {}"
	}
}
