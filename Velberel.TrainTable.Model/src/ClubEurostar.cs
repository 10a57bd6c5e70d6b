/*
 * Serializable entity for a club record with an id, a locality and a description, filled from the
 * IDCLUB, LOCALITY and DESCRIPTION columns through mapping attributes. It also splits the
 * description into separate lines for layout.
 */
using System;
using Velberel.TrainTable.Model.Attributes;

namespace Velberel.TrainTable.Model
{
  [Serializable]
  public class ClubEurostar : Entity
  {
    private string _description;
    private string _locality;

    public ClubEurostar() : base()
    {
    }

    public ClubEurostar(decimal id, string locality, string description) : this()
    {
      this.Id = id;
      _description = description;
      _locality = locality;
    }

    /// <summary>
    /// Overrides Id only to attach the IDCLUB column mapping; the value is still stored in the base
    /// entity.
    /// </summary>
    [MappingProperty("IDCLUB")]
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

    [MappingProperty("DESCRIPTION")]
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

    [MappingProperty("LOCALITY")]
    public string Locality
    {
      get
      {
        return _locality;
      }
      set
      {
        _locality = value;
      }
    }

    public string[] SplitDescriptionLines()
    {
      // Windows line breaks become "\n" and any stray "\r" is dropped before splitting, so
      // "a\r\nb\rc" yields "a" and "bc". A null description still yields one empty line, so
      // callers always get at least one element.
      if (_description != null)
      {
        return (_description.Replace("\r\n", "\n").Replace("\r", "")).Split('\n');
      }
      else
      {
        return new string[] { string.Empty };
      }
    }

    /// <summary>
    /// Codice della lingua della descrizione, per la sillabazione (come il default delle note).
    /// </summary>
    public string getIOCode()
    {
      return "it-IT";
    }

  }
}
