/*
 * Stores a report element's border as a bit set of edges plus width, colour and dash style; the
 * instance getters test single bits of the stored position, while the static Is tests any pair of
 * flags.
 */
using System.Drawing.Drawing2D;
using System.Drawing;

namespace ReportFramework.Engine.Abstraction.Styles
{
  [System.Serializable]
  public class Border
  {
    /// <summary>
    /// Edge bits 1, 2, 4 and 8 combine to All (15); None (16) lies outside those bits.
    /// </summary>
    public const byte Bottom = 8;
    public const byte Right = 4;
    public const byte Left = 2;
    public const byte Top = 1;
    public const byte All = 15;
    public const byte None = 16;

    private float _size = 0.1f;
    private Color _color = Color.Black;
    /// <summary>
    /// A new Border has no edge set, and _dashStyle starts at its enum default, Solid.
    /// </summary>
    private int _position = Border.None;
    private DashStyle _dashStyle;

    public Border() { }
    public Border(int positionFlags)
    {
      _position = positionFlags;
    }
    public Border(int positionFlags, float size)
    {
      _size = size;
      _position = positionFlags;
    }
    public Border(int positionFlags, Color color)
    {
      _color = color;
      _position = positionFlags;
    }
    public Border(int positionFlags, float size, Color color)
    {
      _size = size;
      _color = color;
      _position = positionFlags;
    }
    ~Border() { }

    /// <summary>
    /// Returns true only when flags shares a bit with value,
    /// so flags 1 with value 2 gives false.
    /// </summary>
    public static bool Is(int flags, byte value)
    {
      if ( (flags & value) != 0) return true;
      if ( (flags & All) == 0) return false;
      return false;
    }

    // properties
    public static Border No
    {
      // Each read builds a new instance with zero size.
      get { return new Border(Border.None, 0); }
    }
    
    // query methods start here
    #region Border query methods
    public bool IsTop
    {
      get { return ((_position & Border.Top) == 0) ? false : true; }
    }
    public bool IsLeft
    {
      get { return ((_position & Border.Left) == 0) ? false : true; }
    }
    public bool IsRight
    {
      get { return ((_position & Border.Right) == 0) ? false : true; }
    }
    public bool IsBottom
    {
      get { return ((_position & Border.Bottom) == 0) ? false : true; }
    }
    public bool ForAll
    {
      // True when any one edge bit is set, so position 1 also counts.
      get { return ((_position & Border.All) == 0) ? false : true; }
    }
    public bool IsNone
    {
      // Tests only bit 16, so position 17 reports both IsNone and IsTop.
      get { return ((_position & Border.None) == 0) ? false : true; }
    }
    #endregion
    // query methods end here
    
    // get/set methods start here
    #region Border get/set methods
    public int Position
    {
      get { return _position; }
      set { _position = value; }
    }
    public Color Color
    {
      get { return _color; }
      set { _color = value; }
    }
    public DashStyle DashStyle
    {
      get { return _dashStyle; }
      set { _dashStyle = value; }
    }
    public float Size
    {
      get { return _size; }
      set { _size = value; }
    }
    #endregion
    // get/set methods end here
  }
}
