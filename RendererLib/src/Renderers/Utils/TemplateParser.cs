using Velberel.TrainTable.Configuration;
using Velberel.TrainTable.Model;
using ReportFramework.Engine;
using ReportFramework.Engine.Abstraction.Layouts;
using RendererLib.Template;
using Velberel.TrainTable.Data.Serialization;

namespace RendererLib.Renderers.Utils
{}
