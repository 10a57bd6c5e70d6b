/*
 * Pairs one report component with its alignment inside a layout cell, so layout code can resize
 * the component to a column width, place it inside the cell by that alignment, and collect data
 * values from it. Resizing should come before CalculateLocation, because the offsets are computed
 * from the component's current Width and Height. An item with no component acts as an empty cell:
 * IsNull is true, CalculateLocation returns the start point, and GetData returns nothing, while
 * Move and ResizeByWidth need a component.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Drawing;

using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Styles;

namespace ReportFramework.Engine.Abstraction.Layouts
{
    [Serializable]
    public class AbstractLayoutItem
    {
        #region Variables

        private Alignment _alignment;
        private AbstractComponent _component;
        /// <summary>
        /// Handed to the component before the paged height calculation in the six-argument
        /// ResizeByWidth; it stays 0 unless set through MaxSplitHeight.
        /// </summary>
        private float _maxSplitHeight = 0f;
        private float _columnWidth = 0f;

        #endregion

        #region Constraction & Dispose

        public AbstractLayoutItem()
        {
        }

        public AbstractLayoutItem(AbstractComponent component, Alignment alignment)
        {
            _component = component;
            _alignment = alignment;
        }

        /// <summary>
        /// Builds a fresh empty item on each access, so two NullItem values are never the same
        /// instance; its component and alignment are both null.
        /// </summary>
        public static AbstractLayoutItem NullItem
        {
            get {
                return new AbstractLayoutItem();
            }
        }

        public bool IsNull
        {
            get {
                return ( _component == null );
            }
        }

        public bool IsLayout
        {
            get {
                return (_component is AbstractLayout);
            }
        }

        ~AbstractLayoutItem()
        {
            _component = null;
            _alignment = null;
        }

        #endregion

        #region Resize & Move

        /// <summary>
        /// Assumes a component is present; callers skip items where IsNull is true.
        /// </summary>
        public void Move(PointF location)
        {
            _component.Location = location;
        }

        /// <summary>
        /// Fixed-size components keep their size and report their current height; others get a
        /// height worked out from the width and take the new size.
        /// </summary>
        public float ResizeByWidth(float itemWidth)
        {
            if( _component.IsFixedSize )return _component.Height;

            float resizedHeight = _component.CalculateHeightForWidth( itemWidth );
            _component.Size = new SizeF( itemWidth, resizedHeight );
            return resizedHeight;
        }

        public float ResizeByWidth(float startY, float firstMargin, float topMargin, float itemWidth, float boxHeight, float pageHeight)
        {
            if( _component.IsFixedSize )return _component.Height;

            // Set before the calculation so the component can apply the split limit while it works
            // out its height across pages.
            _component.MaxSplitHeight = _maxSplitHeight;

            float resizedHeight = _component.CalculateHeightForWidth( startY, firstMargin, topMargin, itemWidth, boxHeight, pageHeight );
            // Once the group's height is known, each child is stretched to the item width while
            // keeping its own height.
            if( _component is AbstractGroup ){
                AbstractGroup group = (AbstractGroup)_component;
                foreach( var item in group.Items ){
                    item.Size = new SizeF( itemWidth, item.Height );
                }
            }
            _component.Size = new SizeF( itemWidth, resizedHeight );
            return resizedHeight;
        }

        #endregion

        #region Properties

        public Alignment Alignment
        {
            get {
                return _alignment;
            }            
        }

        public AbstractComponent Component
        {
            get {
                return _component;
            }
        }

        public float MaxSplitHeight
        {
            set {
                _maxSplitHeight = value;
            }
        }

        /// <summary>
        /// Width of the column (or cell) that holds the item
        /// </summary>
        public float ColumnWidth
        {
            get {
                return _columnWidth;
            }
            set {
                _columnWidth = value;
            }
        }

        #endregion        
        
        #region Calculate

        public PointF CalculateLocation(float startX, float startY, float maxWidth)
        {
            // A maxHeight of -1 skips vertical alignment, so the Y of the result is always startY.
            return CalculateLocation( startX, startY, maxWidth, -1 );
        }

        public PointF CalculateLocation(float startX, float startY, float maxWidth, float maxHeight)
        {
            // rightMargin and bottomMargin hold the offsets added to startX and startY; top and
            // left alignment leave them at 0.
            float rightMargin = 0;
            float bottomMargin = 0;

            if( _component != null && maxHeight > 0 )
            {
                if( _alignment.IsVCenter  )
                    bottomMargin = (float)Math.Round( (maxHeight - _component.Height) / 2 );                
                else if( _alignment.IsBottom  )
                    bottomMargin = maxHeight - _component.Height;
            }
            
            // A maxWidth of 0 or less skips this step. Example: maxWidth 100 and a centred
            // component 31 wide gives Math.Round(34.5), which rounds to even, so 34 is added to
            // startX; right alignment would add 69.
            if( _component != null && maxWidth > 0 )
            {
                if( _alignment.IsHCenter )
                    rightMargin = (float)Math.Round( (maxWidth - _component.Width) / 2 );
                else if( _alignment.IsRight )
                    rightMargin = maxWidth - _component.Width;
            }
            
            return new PointF( startX + rightMargin, startY + bottomMargin );
        }

        #endregion

        #region GetData

        public ArrayList GetData()
        {
            return GetData( this );
        }

        /// <summary>
        /// Walks nested layouts depth-first and returns the components' Data values in item order
        /// as one flat list; null items and components whose Data is null add nothing, and a null
        /// or empty root gives an empty list.
        /// </summary>
        public static ArrayList GetData(AbstractLayoutItem rootItem)
        {
            ArrayList result = new ArrayList();
            if( rootItem == null || rootItem.IsNull )return result;

            if( rootItem.IsLayout )
            {
                AbstractLayout rootLayout = rootItem.Component as AbstractLayout;
                foreach(AbstractLayoutItem item in rootLayout.Items){
                    if( item.IsNull )continue;
                    result.AddRange( GetData(item) );
                }
            }
            else
            {
                AbstractComponent component = rootItem.Component;
                if (component.Data != null)
                    result.Add( component.Data );
            }            

            return result;
        }

        #endregion
    }
}
