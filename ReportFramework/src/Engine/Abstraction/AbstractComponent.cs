/*
 * Base for report components: it keeps position, size in absolute or percent form, name, level,
 * indentation, an optional data object, bookmark links, a parent group and a list of actions. It
 * also offers static helpers that sum heights and widths over component lists. Absolute and
 * percent size clear each other when set, and IsPercentSize reads that state back. Subclasses
 * supply the height-for-width calculation and Clone, and they build clones by passing a fresh
 * instance to the protected Clone<T>, which copies the shared base state onto it.
 */
using ReportFramework.Engine.Abstraction.Layouts;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ReportFramework.Engine.Abstraction.Actions;

namespace ReportFramework.Engine.Abstraction
{
    [Serializable]
    public abstract class AbstractComponent : ICloneable
    {
        #region [ --- Static methods --- ]

        /// <summary>
        /// Adds the Height of each component in list order, and an empty list gives 0; for example,
        /// heights 10, 20.5 and 4 give 34.5.
        /// </summary>
        public static float CalculateHeight(List<AbstractComponent> componentList)
        {
            float height = 0f;
            
            componentList.ForEach(delegate(AbstractComponent component)
            {
                height += component.Height;
            });

            return height;
        }

        /// <summary>
        /// Calling with no arguments gives 0; the params form lets callers pass components
        /// directly, as in SumWidth(left, right).
        /// </summary>
        public static float SumWidth(params AbstractComponent[] componentList)
        {
            float width = 0f;

            for (var i = 0; i < componentList.Length; i++)
            {
                width += componentList[i].Width;
            }

            return width;
        }

        public static float SumWidth(List<AbstractComponent> componentList)
        {
            float width = 0f;

            componentList.ForEach(delegate(AbstractComponent component)
            {
                width += component.Width;
            });

            return width;
        }

        /// <summary>
        /// Runs each component's FreeData through the Utils.Parallel helper.
        /// </summary>
        public static void FreeData(List<AbstractComponent> componentList)
        {
        	var prll = new ReportFramework.Utils.Parallel<AbstractComponent>(true);
        	prll.Foreach(componentList, delegate(AbstractComponent component)
				{
					component.FreeData();
				});
        }

        #endregion

        #region [ --- Methods --- ]

        /// <summary>
        /// Height the component needs when laid out at the given width; the six-argument overload
        /// falls back to this unless a subclass overrides it.
        /// </summary>
        public abstract float CalculateHeightForWidth(float width);

        /// <summary>
        /// Drops only the data reference; subclasses override this to release more.
        /// </summary>
        public virtual void FreeData()
        {
            _data = null;
        }

        /// <summary>
        /// Subclasses create their own instance and pass it here; this copies the base fields onto
        /// it and casts it to T, which throws if clone is not a T. Data, bookmark parent and parent
        /// group are shared references, while each action is rebuilt as a new AbstractAction from
        /// its code, parameters and inheritable flag.
        /// </summary>
        protected virtual T Clone<T>(AbstractComponent clone) where T : AbstractComponent
        {
            clone._bookmark = _bookmark;
            clone._bookmarkParent = _bookmarkParent;
            clone._data = _data;
            clone._indentation = _indentation;
            clone._isFixedSize = _isFixedSize;
            clone._level = _level;
            clone._location = new PointF(_location.X, _location.Y);
            clone._name = _name;
            clone._percentSize = new SizeF(_percentSize);
            clone._size = new SizeF(_size);
            clone._radius = _radius;

            // Clone actions, if any
            if (_actions == null)
            {
                clone._actions = null;
            }
            else
            {
            	foreach(var a in _actions)
            	{
            		clone.AddAction(new AbstractAction(
						a.ActionCode,
						a.ActionParameters,
						a.CanBeInheritate)
					);
            	}
            }

            clone._parentGroup = _parentGroup;

            return (T) ((object)clone);
        }

        /// <summary>
        /// The default ignores the position and page arguments and uses only width.
        /// </summary>
        public virtual float CalculateHeightForWidth(float startY, float firstMargin, float topMargin, float width, float boxHeight, float pageHeight)
        {
            return this.CalculateHeightForWidth(width);
        }

		/// <summary>
		/// The base does nothing; CalculateSize(width, height) also routes here, so overriding this
		/// one method covers both forms.
		/// </summary>
		public virtual void CalculateSize(SizeF pageSize)
		{
		}

		public void CalculateSize(float width, float height)
		{
			CalculateSize(new SizeF(width, height));
		}

		public virtual bool CanBeSplitted()
		{
			return false;
		}

		/// <summary>
		/// Casts the stored data to T; a wrong type throws InvalidCastException, and null data
		/// throws when T is a non-nullable value type.
		/// </summary>
		public T GetData<T>()
		{
			return (T)_data;
		}

        #endregion

        #region [ --- Properties --- ]

        /// <summary>
        /// Write-only; the value lands in the internal _maxSplitHeight field, which code in the
        /// same assembly reads.
        /// </summary>
        public float MaxSplitHeight
		{
			set { _maxSplitHeight = value; }
        }

		public virtual PointF Location
        {
            get { return _location; }
            set { _location = value; }
        }

		public float X
		{
			get { return _location.X; }
		}

		public float Y
		{
			get { return _location.Y; }
		}

        /// <summary>
        /// True while both absolute dimensions are 0, which the percent setters force by emptying
        /// _size; an absolute size of 0 by 0 therefore also reads as percent-sized.
        /// </summary>
        public bool IsPercentSize
        {
			get { return _size.IsEmpty; }
        }

		/// <summary>
		/// Size and FixedSize share one backing value and differ only in the IsFixedSize flag they
		/// set; both clear the percent size.
		/// </summary>
		public virtual SizeF Size
		{
			get { return _size; }
			set
			{
				_size        = value;
					
				_isFixedSize = false;
				_percentSize = SizeF.Empty;
			}
		}

		public virtual SizeF FixedSize
		{
			get { return _size; }
			set
			{
				_size        = value;
					
				_isFixedSize = true;
				_percentSize = SizeF.Empty;					
			}
		}

        /// <summary>
        /// Changing one dimension clears the percent size but leaves IsFixedSize as it was.
        /// </summary>
        public float Width
        {
			get { return _size.Width; }
			set
			{
				_size.Width = value;
				_percentSize = SizeF.Empty;
			}
        }

        public float Height
        {
			get { return _size.Height; }
            set
            {
				_size.Height = value;
				_percentSize = SizeF.Empty;
            }
        }

		public bool IsFixedSize
		{
			get { return _isFixedSize; }
			set { _isFixedSize = value; }
		}

        /// <summary>
        /// Setting a percent size empties the absolute size and clears IsFixedSize, so Width and
        /// Height read 0 until an absolute size is set again.
        /// </summary>
        public SizeF PercentSize
        {
			get { return _percentSize; }			
			set
			{
				_percentSize = value;
				
				_isFixedSize = false;
				_size        = SizeF.Empty;
			}
        }

        /// <summary>
        /// Setting one percent dimension wipes both absolute dimensions, not just the width;
        /// PercentHeight does the same.
        /// </summary>
        public float PercentWidth
        {
			get { return _percentSize.Width; }
			set
			{
				_percentSize.Width = value;
				_size              = SizeF.Empty;
			}
        }

        public float PercentHeight
        {
			get { return _percentSize.Height; }
			set
			{
				_percentSize.Height = value;
				_size               = SizeF.Empty;
			}
        }

        public string Name
        {
            get { return _name;  }
            set { _name = value; }
        }

        public int Level
        {
            get { return _level;  }
            set { _level = value; }
        }

        public int Indentation
        {
            get { return _indentation;  }
            set { _indentation = value; }
        }
		
		public float? Radius
		{
			set { _radius = value; }
			get { return _radius; }
		}

        public string ComponentCode { get; set; }

        public AbstractGroup ParentGroup
        {
            get { return _parentGroup;  }
            set { _parentGroup = value; }
        }

        public object Data
        {
            get { return _data;  }
            set { _data = value; }
        }

		public string Bookmark
		{
			get { return _bookmark; }
			set { _bookmark = value; }
		}

		public AbstractComponent BookmarkParent
		{
			get { return _bookmarkParent; }
			set { _bookmarkParent = value; }
		}

		/// <summary>
		/// When no list exists, the getter returns a new empty list that is not stored, so items
		/// added to it are lost; AddAction creates and keeps the list.
		/// </summary>
		public List<AbstractAction> ComponentActions
		{
			get
			{
				if (_actions != null)
				{
					return _actions; 
				}
				else
				{
					return new List<AbstractAction>();
				}
			}
			set
			{
				_actions = value;
			}
		}

		/// <summary>
		/// Creates the list on first use and skips an action that the list's Contains already
		/// finds.
		/// </summary>
		public virtual void AddAction(AbstractAction action)
		{
			if (_actions == null)
			{
				_actions = new List<AbstractAction>();
			}

			if (!_actions.Contains(action))
			{
				_actions.Add(action);
			}
		}

		public virtual void CleanAction()
		{
			if (_actions != null)
			{
				_actions.Clear();
			}
		}

		/// <summary>
		/// Returns a new filtered list on each call, so changing it does not touch the component's
		/// actions.
		/// </summary>
		public List<AbstractAction> ComponentInheritableActions
		{
			get
			{
				if (_actions != null)
				{
					return _actions.Where(x => x.CanBeInheritate == true).ToList();
				}
				else
				{
					return new List<AbstractAction>();
				}
			}
		}

		/// <summary>
		/// Replaces the list with a new one holding only the non-inheritable actions, so a list
		/// obtained earlier from ComponentActions no longer belongs to the component.
		/// </summary>
		public virtual void CleanInheritableAction()
		{
			if (_actions != null)
			{
				_actions = _actions.Where(x => x.CanBeInheritate == false).ToList();
			}
		}

		public virtual bool CanBeSplit()
		{
			return false;
		}

		/// <summary>
		/// Returns one entry holding Height, keyed 0 when CanBeSplit is true and 1 when it is
		/// false; with the base CanBeSplit the result is {1: Height}.
		/// </summary>
		public virtual Dictionary<int, float> GetSplitHeights()
		{
			return new Dictionary<int, float>() { { CanBeSplit() ? 0 : 1, this.Height } };
		}

		public float MargineH
		{
			set { _margineH = value;  }
			get { return _margineH; }
		}

		public float MargineV
		{
			set	{ _margineV = value; }
			get { return _margineV; }
		}

		public bool IsTemplate
        {
            get { return _isTemplate;  }
            set { _isTemplate = value; }
        }

		#endregion

		#region [ --- Data members --- ]
	
        private SizeF _percentSize = SizeF.Empty;
        private PointF _location = Point.Empty;
		private SizeF _size = SizeF.Empty;
        private float? _radius = null;

        private bool _isFixedSize;
        private int _indentation;
        private string _name;
        /// <summary>
        /// _data, _actions and _parentGroup are skipped by serialization and come back null after
        /// deserializing; ComponentActions and AddAction both handle a null action list.
        /// </summary>
        [NonSerialized]
        private object _data;
        private int _level;
		private AbstractComponent _bookmarkParent;
		private string _bookmark;
		[NonSerialized]
		private List<AbstractAction> _actions;
		[NonSerialized]
		private AbstractGroup _parentGroup;
		private float _margineH;
		private float _margineV;
		private bool _isTemplate;
		internal float _maxSplitHeight;

		public AbstractComponent()
		{
		}

		~AbstractComponent()
		{
			_bookmarkParent = null;
			_bookmark       = null;
			_data           = null;
			_name           = null;
		}
		#endregion

		public abstract object Clone();
		/// <summary>
		/// Overridable item count; a plain component counts as one.
		/// </summary>
		public virtual int NumberOfItems()
		{
			return 1;
		}
	}
}
