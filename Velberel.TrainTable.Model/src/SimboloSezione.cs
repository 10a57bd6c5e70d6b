/*
 * Serializable entity for a section symbol, mapped from the SECTIONDESCR, IDSECTION, INCREMENTAL
 * and FASCTYPEDESCR columns. It holds a description, a section id, an incremental value and a
 * fascicle type description. The constructors build it in steps, each one chaining to the
 * previous.
 */
using System;
using Velberel.TrainTable.Model.Attributes;

namespace Velberel.TrainTable.Model
{
    [Serializable]
    public class SimboloSezione : Entity
  {

    private string _description;
    private decimal _idSection;
    private decimal _incremental;
    private string _fascicleType;

    public SimboloSezione() : base()
    {
    }

    public SimboloSezione(decimal id, string description) : this()
    {
      this.Id = id;
      _description = description;
    }

    /// <summary>
    /// Builds on the two-argument form, then sets the incremental value.
    /// </summary>
    public SimboloSezione(decimal id, string description, decimal incremental) : this(id, description)
    {
      _incremental = incremental;
    }

    /// <summary>
    /// Id and IdSection carry the same IDSECTION column name but are stored separately; the
    /// constructors fill only Id.
    /// </summary>
    [MappingProperty("IDSECTION")]
    public override decimal Id
    {
      get
      {
        return base.Id;
      }
      set
      {
        base.Id = value;
      }
    }

    [MappingProperty("SECTIONDESCR")]
    public string Description
    {
      get
      {
        return _description;
      }
      set
      {
        _description = value;
      }
    }

    [MappingProperty("IDSECTION")]
    public decimal IdSection
    {
      get
      {
        return _idSection;
      }
      set
      {
        _idSection = value;
      }
    }

    [MappingProperty("INCREMENTAL")]
    public decimal Incremental
    {
      get
      {
        return _incremental;
      }
      set
      {
        _incremental = value;
      }
    }

    [MappingProperty("FASCTYPEDESCR")]
    public string FascicleType
    {
      get
      {
        return _fascicleType; ;
      }
      set
      {
        _fascicleType = value;
      }
    }

  }
}
