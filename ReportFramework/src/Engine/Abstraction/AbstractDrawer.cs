using System;

namespace ReportFramework.Engine.Abstraction
{
    /// <summary>
    /// Base of every drawer: draws one component through the report info of its engine.
    /// </summary>
    public abstract class AbstractDrawer
    {
        #region Private Fields

        private IReportInfo _reportInfo;

        #endregion

        #region Constructor

        protected AbstractDrawer(IReportInfo reportInfo)
        {
            _reportInfo = reportInfo;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Draw the component on the report of the engine
        /// </summary>
        public virtual void Draw()
        {
        }

        #endregion

        #region Public Properties

        public IReportInfo ReportInfo
        {
            get { return _reportInfo; }
        }

        public float ZoomFactor
        {
            get { return _reportInfo.ZoomFactor; }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Create the drawer of a child component
        /// </summary>
        /// <param name="component">component instance</param>
        /// <returns>the drawer found beside this one</returns>
        protected AbstractDrawer CreateDrawer(AbstractComponent component)
        {
            return CreateDrawer(component, new object[] { component, _reportInfo });
        }

        /// <summary>
        /// Create the drawer of a child component drawn on a given page
        /// </summary>
        /// <param name="component">component instance</param>
        /// <param name="page">page of the engine</param>
        /// <returns>the drawer found beside this one</returns>
        protected AbstractDrawer CreateDrawer(AbstractComponent component, object page)
        {
            return CreateDrawer(component, new object[] { component, _reportInfo, page });
        }

        #endregion

        #region Private Methods

        private AbstractDrawer CreateDrawer(AbstractComponent component, object[] args)
        {
            //Format: <drawer namespace>.<component name>Drawer: ie: ReportFramework.Engine.PDF.Drawers.PageBreakDrawer
            string name = string.Format("{0}.{1}Drawer", this.GetType().Namespace, component.GetType().Name.Substring(8));
            Type type = this.GetType().Assembly.GetType(name);

            return Activator.CreateInstance(type, args) as AbstractDrawer;
        }

        #endregion
    }
}
