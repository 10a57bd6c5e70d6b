/*
 * Names three change kinds; Removed is an alias equal to Deleted (2).
 */
namespace ReportFramework.Utils
{
	public enum DiffType
	{
		Unchanged = 0,
		Inserted = 1,
		Deleted = 2,
		Removed = Deleted,
	}
}
