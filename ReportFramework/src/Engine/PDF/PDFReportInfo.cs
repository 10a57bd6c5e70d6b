/*
 * Wraps a PDF report template as the IReportInfo handed to drawers, exposing it as ReportObject,
 * with a zoom factor that starts at 1. Dispose disposes the template and drops the reference, so a
 * second call does nothing and ReportObject then returns null.
 */
using System;

using ReportFramework.Engine.PDF.Templates;

namespace ReportFramework.Engine.PDF
{
  public class PDFReportInfo : IReportInfo, IDisposable
  {
    private PDFReportTemplate _reportTemplate = null;
    private float _zoomFactor = 1;

    public PDFReportInfo(PDFReportTemplate reportTemplate)
    {
      _reportTemplate = reportTemplate;
    }

    ~PDFReportInfo()
    {
      _reportTemplate = null;
    }

    public float ZoomFactor
    {
      get
      {
        return _zoomFactor;
      }
      set
      {
        _zoomFactor = value;
      }
    }

    #region IReportInfo Members

    public object ReportObject
    {
      get
      {
        return _reportTemplate;
      }
    }

    public object CanvasObject
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      if (_reportTemplate != null)
      {
        _reportTemplate.Dispose();
      }
      _reportTemplate = null;
    }

    #endregion
  }
}
