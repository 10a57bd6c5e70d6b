/*
 * Holds one group row for a timetable. The mapping attributes tie each nullable id, counter and
 * name to a column, and the sort expression is mapped as an enum at table level. The linked Quadro
 * has no mapping attribute, so it is set in code; the constructors start it as a fresh empty
 * Quadro.
 */
using System;

using Velberel.TrainTable.Model.Attributes;


namespace Velberel.TrainTable.Model
{
  [Serializable]
  public class QuadroGruppo : Entity
  {
    private Quadro _table;
    public Quadro Table
    {
      get { return _table; }
      set { _table = value; }
    }

    private decimal? _idTableGroup;
    [MappingProperty("IDTABLEGROUP")]
    public decimal? IdTableGroup
    {
      get { return _idTableGroup; }
      set { _idTableGroup = value; }
    }

    private decimal? _incremental;
    [MappingProperty("GROUPINCR")]
    public decimal? Incremental
    {
      get { return _incremental; }
      set { _incremental = value; }
    }

    private string _groupName;
    [MappingProperty("GROUPNAME")]
    public string GroupName
    {
      get { return _groupName; }
      set { _groupName = value; }
    }

    private decimal? _tableIncremental;
    [MappingProperty("TABLEGROUPINCR")]
    public decimal? TableIncremental
    {
      get { return _tableIncremental; }
      set { _tableIncremental = value; }
    }

    private TableSortExpr _tableSortExpr;
    [EnumMappingProperty("TABLESORTEXPRESSION", typeof(TableSortExpr), MappingLevel.Table)]
    public TableSortExpr TableSortExpression
    {
      get { return _tableSortExpr; }
      set { _tableSortExpr = value; }
    }

    /// <summary>
    /// Starts with no id, counter or name and sorts by Number; TableIncremental is left null by its
    /// field default.
    /// </summary>
    public QuadroGruppo()
      : base()
    {
      _table = new Quadro();
      _idTableGroup = null;
      _incremental = null;
      _groupName = null;
      _tableSortExpr = TableSortExpr.Number;
    }

    /// <summary>
    /// Chains to the parameterless constructor first, so only the group name differs from those
    /// defaults.
    /// </summary>
    public QuadroGruppo(string name)
      : this()
    {
      _groupName = name;
    }
  }
}
