/*
 * Serializable entity that links one image to a ticket-purchase row with an incremental number.
 * Incremental is mapped from IMAGE_INCREMENTAL, and the image through a table-level image mapping
 * under the IMAGE name. The owning row has no mapping, so it must be set in code.
 */
using System;
using Velberel.TrainTable.Data;
using System.Drawing;
using Velberel.TrainTable.Model.Attributes;

namespace Velberel.TrainTable.Model
{
  [Serializable]
  public class WhereBuyTicketRowImage : Entity
  {

    private WhereBuyTicketRow _row;
    private decimal _incremental;
    private Image _image;

    public WhereBuyTicketRowImage()
    {
      _row = null;
      _image = null;
    }

    public WhereBuyTicketRowImage(WhereBuyTicketRow row, Image image, int incremental)
      : this()
    {
      _row = row;
      _image = image;
      // The int position is cast to decimal to match the type of the mapped Incremental property.
      _incremental = (decimal)incremental;
    }

    public WhereBuyTicketRow Row
    {
      get
      {
        return _row;
      }
      set
      {
        _row = value;
      }
    }

    [MappingProperty("IMAGE_INCREMENTAL")]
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

    [ImageMappingProperty("IMAGE", MappingLevel.Table)]
    public Image Image
    {
      get
      {
        return _image;
      }
      set
      {
        _image = value;
      }
    }

  }
}
