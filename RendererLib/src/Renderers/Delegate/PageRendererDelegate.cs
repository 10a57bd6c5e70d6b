/*
 * Declares two page-rendering callback signatures: one takes no arguments, the other receives an
 * EditorialPageInfo and an object array.
 */
using System;
using Velberel.TrainTable.Model;

namespace RendererLib.Renderers.Delegate
{
    [CLSCompliant(false)]
    public delegate void PageRendererDelegate();

    [CLSCompliant(false)]
    public delegate void PageWithParamsRendererDelegate(EditorialPageInfo pageInfo, object[] parametes);
}
