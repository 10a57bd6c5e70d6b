using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ReportFramework.Engine.Abstraction
{
    public class AbstractReportBuilder : IReportBuilder, IDisposable
    {
        #region Public Fields

        public event EventHandler<ReportRenderProgressArgs> PrintProgress;

        #endregion

        #region Protected Fields

        private IReportInfo _reportInfo;

        #endregion

        #region Public Constructor

        public AbstractReportBuilder(IReportInfo reportInfo)
        {
            this._reportInfo = reportInfo;
        }

        #endregion

        #region Destructor

        ~AbstractReportBuilder()
        {
            _reportInfo = null;
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Serialize the report into bytes
        /// </summary>
        /// <param name="componentList">list of components to be serialized</param>
        /// <returns>report as bytes</returns>
        public static byte[] SerializeReport(List<AbstractComponent> componentList)
        {
            byte[] data = null;
            //
            // 1. Serialize report
            //
            using (MemoryStream memoryStream = new MemoryStream())
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, componentList);
                data = memoryStream.ToArray();
            }
            //
            // 2. Return report
            //
            return data;
        }

        /// <summary>
        /// Recover the report from an array of bytes
        /// </summary>
        /// <param name="data">received array of bytes</param>
        /// <returns>report object</returns>
        public static List<AbstractComponent> DeserializeReport(byte[] data)
        {
            List<AbstractComponent> componentList = null;
            //
            // 1. Fill memory stream
            //
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new AbstractSerializationBinder();
                componentList = (List<AbstractComponent>)binaryFormatter.Deserialize(memoryStream);
            }
            //
            // 2. Return Report
            //
            return componentList;
        }

        #endregion

        #region Public Virtual Methods

        /// <summary>
        /// Build all the report components just by creating their respective drawers
        /// </summary>
        /// <param name="components">components list to be build</param>
        public virtual void BuildReport(params AbstractComponent[] components)
        {
            BuildReport(1f, new List<AbstractComponent>(components));
        }

        /// <summary>
        /// Build all the report components just by creating their respective drawers
        /// </summary>
        /// <param name="componentList">components list to be build</param>
        public virtual void BuildReport(List<AbstractComponent> componentList)
        {
            BuildReport(1f, componentList);
        }

        /// <summary>
        /// Build all the report components just by creating their respective drawers
        /// </summary>
        /// <param name="zoomFactor">zomm to be applied</param>
        /// <param name="components">components list to be build</param>
        public virtual void BuildReport(float zoomFactor, params AbstractComponent[] components)
        {
            BuildReport(zoomFactor, new List<AbstractComponent>(components));
        }

        /// <summary>
        /// Build all the report components just by creating their respective drawers
        /// </summary>
        /// <param name="zoomFactor">zomm to be applied</param>
        /// <param name="componentList">components list to be build</param>
        public virtual void BuildReport(float zoomFactor, List<AbstractComponent> componentList) 
        {
            this.ReportInfo.ZoomFactor = zoomFactor;
            componentList.ForEach(
                (component) =>
                {
                    AbstractDrawer drawer = CreateDrawer(component);
                    drawer.Draw();
                }
           );
        }

        /// <summary>
        /// Get the number of controls to be built in a componentList instance
        /// </summary>
        /// <param name="componentList">componentList instance</param>
        /// <returns></returns>
        public int CalculateNumberOfControls(List<AbstractComponent> componentList)
        {
            int count = 0;
            foreach (AbstractComponent component in componentList)
            {
                count += component.NumberOfItems();
            }
            //
            // Return
            //
            return count;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Return the _reportInfo property
        /// </summary>
        public IReportInfo ReportInfo { get { return _reportInfo; } }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Create the drawer for a given component
        /// </summary>
        /// <param name="component">component instance</param>
        /// <returns>the ReportFramework.Engine.Abstraction.AbstractDrawer derived instance instantiated</returns>
        protected AbstractDrawer CreateDrawer(AbstractComponent component)
        {
            string namespace_ = this.GetType().Namespace;
            string prefix = component.GetType().Name.Substring(8);
            Assembly assembly = this.GetType().Assembly;
            string sufix = "Drawer";
            //Format: <namespace>.Drawers.<component name>Drawer: ie: ReportFramework.Engine.PDF.Drawers.PageBreakDrawer
            string name = string.Format("{0}.Drawers.{1}{2}", namespace_, prefix, sufix);
            //
            // Get Type from namespace
            //
            Type type = assembly.GetType(name);
            //
            // Create Drawer instance
            //
            AbstractDrawer drawer = Activator.CreateInstance(type, new object[] { component, _reportInfo }) as AbstractDrawer;

            return drawer;
        }

        /// <summary>
        /// Create the drawer for a given component
        /// </summary>
        /// <param name="component">component instance</param>
        /// <param name="canvas">graphic to be drawn</param>
        /// <returns>the ReportFramework.Engine.Abstraction.AbstractDrawer derived instance instantiated</returns>
        protected AbstractDrawer CreateDrawer(AbstractComponent component, object canvas)
        {
            string namespace_ = this.GetType().Namespace;
            string prefix = component.GetType().Name.Substring(8);
            Assembly assembly = this.GetType().Assembly;
            string sufix = "Drawer";
            //Format: <namespace>.Drawers.<component name>Drawer: ie: ReportFramework.Engine.PDF.Drawers.PageBreakDrawer
            string name = string.Format("{0}.Drawers.{1}{2}", namespace_, prefix, sufix);
            //
            // Get Type from namespace
            //
            Type type = assembly.GetType(name);
            //
            // Create Drawer instance
            //
            AbstractDrawer drawer = Activator.CreateInstance(type, new object[] { component, _reportInfo, canvas }) as AbstractDrawer;

            return drawer;
        }

        protected void RaisePrintProgress(int progressPercentage)
        {
            if (PrintProgress != null)
            {
                PrintProgress(this, new ReportRenderProgressArgs(progressPercentage));
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            _reportInfo = null;
        }

        #endregion
    }
}
