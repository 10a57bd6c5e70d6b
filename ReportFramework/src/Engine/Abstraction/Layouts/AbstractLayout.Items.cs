/*
 * Works out a layout's height by stacking the heights of its items. Each item's component is first
 * resized to its column width. The scaled total is then stored back as the layout's own fixed
 * size.
 */
using System;
using System.Collections.Generic;

namespace ReportFramework.Engine.Abstraction.Layouts
{
    public partial class AbstractLayout : AbstractComponent
    {

        #region Attributi

        protected List<AbstractLayoutItem> items;

        #endregion

        #region Costruttori

        /// <summary>
        /// Hands a fresh AbstractLayout to the generic base Clone, so the clone has this derived
        /// type and not the base one.
        /// </summary>
        public override object Clone()
        {
            return base.Clone<AbstractLayout>(new AbstractLayout());
        }


        #endregion

        #region Metodi di accesso

     
        public virtual List<AbstractLayoutItem> Items
        {
            get
            {
                return this.items;
            }
            set
            {
                this.items = value;
            }
        }

        #endregion

        /// <summary>
        /// Example: items measuring 10 and 20 give 10*1.2 + 20*1.2 = 36. With no items the height
        /// is 0.
        /// </summary>
        public override float CalculateHeightForWidth(float width)
        {
            float height = 0;
            AbstractLayoutItem layoutItem = null;

            for (int i = 0; i < this.Items.Count; i++)
            {
                layoutItem = this.Items[i];
                // Only the width is replaced by the item's ColumnWidth. The component's current
                // fixed height is kept.
                layoutItem.Component.FixedSize = new System.Drawing.SizeF(layoutItem.ColumnWidth, layoutItem.Component.FixedSize.Height);
                height += layoutItem.Component.CalculateHeightForWidth(width) * 1.2F;
            }

            // The current Width is kept and only the height is updated to the summed value.
            this.FixedSize = new System.Drawing.SizeF(Width, height);

            return height;
        }


    }


}
