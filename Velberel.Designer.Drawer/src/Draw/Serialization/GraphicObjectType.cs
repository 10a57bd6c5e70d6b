/*
 * Names the shape kinds, with fixed numbers so stored values map back to the same kinds.
 */
using System;

namespace Draw.Serialization
{
    [Serializable()]
    public enum GraphicObjectType
    {
        DrawLine = 0,
        DrawArrow = 1,
        DrawRtfText = 2,
        DrawRectangle = 3,
        DrawImage = 4,
        NoType = 5,
        Rtf = DrawRtfText,
        tPageInfo = DrawRtfText
    }
}
