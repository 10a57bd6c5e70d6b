using System.Collections.Generic;

using System.Text.RegularExpressions;

namespace ReportFramework.RTF
{
	/// <summary>
	/// RTF Bullet 인식 클래스
	/// 
	/// RTFBulletType.Normal Item1 (·)
    /// RTFBulletType.EnDash Item1 (-)
    /// RTFBulletType.Number Item1 (1.)
    /// RTFBulletType.Number Item2 (1)
    /// RTFBulletType.Number Item3 (1))
    /// RTFBulletType.Number Item4 ((1))
    /// RTFBulletType.LowerCaseLetter Item1 (a.)
    /// RTFBulletType.LowerCaseLetter Item2 (a)
    /// RTFBulletType.LowerCaseLetter Item3 (a))
    /// RTFBulletType.LowerCaseLetter Item4 ((a))
    /// RTFBulletType.UpperCaseLetter Item1 (A.)
    /// RTFBulletType.UpperCaseLetter Item2 (A)
    /// RTFBulletType.UpperCaseLetter Item3 (A))
	/// RTFBulletType.UpperCaseLetter Item4 ((A))
	/// </summary>
	public class RTFBulletParser{

		#region Regex Consts
		private const string NORMAL_PLAIN_PATTERN			= "·"; // Normal 은 패턴 구분 없이 "·" 만 인식
		private const string ENDASH_PLAIN_PATTERN		    = "-"; // EnDash 는 패턴 구분 없이 "-" 만 인식

		private const string NUMBER_PLAIN_PATTERN			= "[1-9][0-9]*"; // 숫자 구분 논리 : 단지 숫자인식 (0 은 인식안되도록)
		private const string NUMBER_PERIOD_PATTERN			= "[1-9][0-9]*\\."; // 1. 2. 3.
		private const string NUMBER_RIGHTPARENTHESIS_PATTERN= "[1-9][0-9]*\\)"; // 1) 2) 3)
		private const string NUMBER_DOUBLEPARENTHESIS_PATTERN="\\([1-9][0-9]*\\)"; // (1) (2) (3)

		private const string LOWER_PLAIN_PATTERN			= "[a-z]+"; // 소문자 
		private const string LOWER_PERIOD_PATTERN			= "[a-z]+\\."; // a. b. c.
		private const string LOWER_RIGHTPARENTHESIS_PATTERN	= "[a-z]+\\)"; // a) b) c)
		private const string LOWER_DOUBLEPARENTHESIS_PATTERN= "\\([a-z]+\\)"; // (a) (b) (c)

		private const string UPPER_PLAIN_PATTERN			= "[A-Z]+"; // 대문자 
		private const string UPPER_PERIOD_PATTERN			= "[A-Z]+\\."; // A. B. C.
		private const string UPPER_RIGHTPARENTHESIS_PATTERN	= "[A-Z]+\\)"; // A) B) C)
		private const string UPPER_DOUBLEPARENTHESIS_PATTERN= "\\([A-Z]+\\)"; // (A) (B) (C)
		#endregion

		#region Private Member Variables
		private List<RTFBulletPattern> patterns;
		#endregion

		#region Constructor
		public RTFBulletParser(){
			InitializePatterns();
		}
		#endregion

		#region Private Methods
		private void InitializePatterns(){
			patterns = new List<RTFBulletPattern>();

			patterns.Add( new RTFBulletPattern( NORMAL_PLAIN_PATTERN , RTFBulletType.Normal, RTFBulletStyle.Plain ) );
			patterns.Add( new RTFBulletPattern( ENDASH_PLAIN_PATTERN , RTFBulletType.EnDash, RTFBulletStyle.Plain ) );

			// REMARK 1 : "[1-9]+" 숫자 구분은 가장 마지막에 확인해야함.
			patterns.Add( new RTFBulletPattern( NUMBER_DOUBLEPARENTHESIS_PATTERN, RTFBulletType.Number, RTFBulletStyle.DoubleParenthesis ) );
			patterns.Add( new RTFBulletPattern( NUMBER_RIGHTPARENTHESIS_PATTERN , RTFBulletType.Number, RTFBulletStyle.RightParenthesis ) );
			patterns.Add( new RTFBulletPattern( NUMBER_PERIOD_PATTERN           , RTFBulletType.Number, RTFBulletStyle.Period ) );			
			patterns.Add( new RTFBulletPattern( NUMBER_PLAIN_PATTERN            , RTFBulletType.Number, RTFBulletStyle.Plain ) );		

			// REMARK 1 : "[a-z]+" Lowercase 구분은 가장 마지막에 확인해야함.
			patterns.Add( new RTFBulletPattern( LOWER_DOUBLEPARENTHESIS_PATTERN,  RTFBulletType.LowerCaseLetter, RTFBulletStyle.DoubleParenthesis ) );
			patterns.Add( new RTFBulletPattern( LOWER_RIGHTPARENTHESIS_PATTERN , RTFBulletType.LowerCaseLetter, RTFBulletStyle.RightParenthesis ) );
			patterns.Add( new RTFBulletPattern( LOWER_PERIOD_PATTERN           , RTFBulletType.LowerCaseLetter, RTFBulletStyle.Period ) );
			patterns.Add( new RTFBulletPattern( LOWER_PLAIN_PATTERN            , RTFBulletType.LowerCaseLetter, RTFBulletStyle.Plain ) );

			// REMARK 1 : "[A-Z]+" Uppercase 구분은 가장 마지막에 확인해야함.
			patterns.Add( new RTFBulletPattern( UPPER_DOUBLEPARENTHESIS_PATTERN, RTFBulletType.UpperCaseLetter, RTFBulletStyle.DoubleParenthesis ) );
			patterns.Add( new RTFBulletPattern( UPPER_RIGHTPARENTHESIS_PATTERN , RTFBulletType.UpperCaseLetter, RTFBulletStyle.RightParenthesis ) );
			patterns.Add( new RTFBulletPattern( UPPER_PERIOD_PATTERN           , RTFBulletType.UpperCaseLetter, RTFBulletStyle.Period ) );
			patterns.Add( new RTFBulletPattern( UPPER_PLAIN_PATTERN            , RTFBulletType.UpperCaseLetter, RTFBulletStyle.Plain ) );
		}
		#endregion

		#region SetBulletParagraph
		public bool SetBulletParagraph(string bulletText, RTFParagraph paragraph){

			bool isBulletParagraph = false;

			paragraph.BulletStyle = RTFBulletStyle.None;
			paragraph.BulletType = RTFBulletType.None;

			foreach(RTFBulletPattern pattern in patterns){
				
				Match match = Regex.Match( bulletText , pattern.Pattern );

				if( match.Success ){
					paragraph.BulletStyle = pattern.BulletStyle;
					paragraph.BulletType = pattern.BulletType;
					isBulletParagraph = true;
					break;
				}
			}

			return isBulletParagraph;
		}
		#endregion
	}
}
