/*
 * Attribute tagging a property with the family its graphic parameters belong to.
 * EntityHelper.GetParameters uses it to label or filter parameters, and "Default" applies when no
 * family is given.
 */
namespace Velberel.TrainTable.Model.Attributes
{
	using System;
	
	/// <summary>
	/// Marks a property as a graphic parameter belonging to a family.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property,AllowMultiple=false,Inherited=true)]
	public class GraphicParameter : Attribute
	{
		public const string DEFAULT_FAMILY = "Default";

		private string _family;

		public string Family
		{
			get
			{
				return _family;
			}
		}

		public GraphicParameter()
		{
			_family = DEFAULT_FAMILY;
		}

		public GraphicParameter( string family ) : this()
		{
			_family = family;
		}
	}
}
