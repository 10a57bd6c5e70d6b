using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using Velberel.TrainTable.Model;
using Velberel.TrainTable.Model.Configuration;
using Velberel.TrainTable.Model.Configuration.Main;
using Velberel.TrainTable.Model.Dao;
using Velberel.Utils;
using ReportFramework.Engine;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Primitives;
using ReportFramework.Engine.Layouts;
using ReportFramework.Engine.Primitives;

namespace RendererLib.Renderers.Utils
{
}
