using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ReportFramework.Engine.Abstraction.Components;

namespace ReportFramework.Engine.Abstraction.Layouts
{       
    /// <summary>
    /// Container di componenti.
    /// </summary>

    [Serializable]
    public class AbstractGroup:AbstractComponent, IAbstractContainer
    {
        private List<AbstractComponent> _items;
        [NonSerialized]
        private bool _drawBackground;

        public AbstractGroup()
        {
             _items = new List<AbstractComponent>();
        }

        public AbstractGroup(List<AbstractComponent> items)
        {
            _items = items;
        }

        ~AbstractGroup()
        {
            _items = null;
           
        }	

        /// <summary>
        /// Copia lo stato di questo componente in uno nuovo.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            AbstractGroup component=this.Clone<AbstractGroup>(new AbstractGroup());

            
            //I componenti contenuti nel gruppo sono nuovamente clonati in un nuovo gruppo.
            _items.ForEach(delegate(AbstractComponent c)
            {
                component.Add((AbstractComponent)c.Clone());
            });

           
            return component;
        }

        public override void FreeData()
        {
            new ReportFramework.Utils.Parallel<AbstractComponent>(true).Foreach(_items, (component) =>
                {
                    component.FreeData();
                });
            base.FreeData();
        }

        /// <summary>
        /// Calcola la grandezza di questo Resource per una data width .
        /// </summary>
        /// <param name="width"></param>
        /// <returns></returns>
        public override float CalculateHeightForWidth(float width)
        {
            foreach (AbstractComponent component in this.Items)
            {
                component.CalculateHeightForWidth(width);
            }

            return this.Height;
        }

        /// <summary>
        /// Ricalcola le dimensioni del Group.
        /// </summary>
        /// <param name="exludeComps">array di nomi dei componenti da escludere dal calcolo</param>
        public void RecalculateSize(params string[] exludeComps)
        {
            float maxWidth=0;
            float maxHeight=0;
            this.RecalculateSizeRecursive(this.Items,ref maxWidth, ref maxHeight, exludeComps);
            this.Size = new SizeF(maxWidth, maxHeight);
        }

        /// <summary>
        /// Ricalcola ricorsivamente le dimensioni del Group.
        /// </summary>
        /// <param name="items"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        private void RecalculateSizeRecursive(List<AbstractComponent> items, ref float w, ref float h,params string[] exludeComps)
        {
            foreach (AbstractComponent comp in items)
            {
                if (comp is AbstractGroup)
                {
                    if (exludeComps == null || (exludeComps != null && !Array.Exists(exludeComps,x => x == comp.Name)))
                    {
                        AbstractGroup group = (AbstractGroup)comp;
                        group.RecalculateSize(exludeComps);
                        w = Math.Max(w, group.X + group.Width);
                        h = Math.Max(h, group.Y + group.Height);
                    }
                }
                else
                {
                    if (exludeComps == null || (exludeComps != null && !Array.Exists(exludeComps, x => x == comp.Name)))
                    {
                        w = Math.Max(w, comp.X + comp.Width);
                        h = Math.Max(h, comp.Y + comp.Height);
                    }
                }
            }
        }

        /// <summary>
        /// Restituisce il numero di actions per questo Group.
        /// </summary>
        /// <param name="exludeComps"></param>
        /// <returns></returns>
        public int CountActions(params string[] exludeComps)
        {
            return new List<Actions.AbstractAction>(this.GetAllActions(exludeComps)).Count;
        }

        /// <summary>
        /// Restituisce la lista delle actions di tutti i componenti contenuti nel Group.
        /// </summary>
        /// <param name="exludeComps"></param>
        /// <returns></returns>
        public List<Actions.AbstractAction> GetAllActions(params string[] exludeComps)
        {
            List<Actions.AbstractAction> actions = new List<Actions.AbstractAction>();

            foreach (AbstractComponent comp in this._items)
            {
                if (comp is AbstractGroup)
                {
                    AbstractGroup group = (AbstractGroup)comp;
                    if (exludeComps == null || (exludeComps != null && !Array.Exists(exludeComps, x => x == comp.Name)))
                        actions.AddRange(group.GetAllActions(exludeComps));
                }
                else
                {
                    if (exludeComps == null || (exludeComps != null && !Array.Exists(exludeComps, x => x == comp.Name)))
                        actions.AddRange(comp.ComponentActions);
                }
            }

            actions.AddRange(this.ComponentActions);
            return actions;
        }

        public List<Actions.AbstractAction> GetInheritableActions(params string[] exludeComps)
        {
            List<Actions.AbstractAction> actions = new List<Actions.AbstractAction>();

            foreach (AbstractComponent comp in this._items)
            {
                if (comp is AbstractGroup)
                {
                    AbstractGroup group = (AbstractGroup)comp;
                    if (exludeComps == null || (exludeComps != null && !Array.Exists(exludeComps, x => x == comp.Name)))
                        actions.AddRange(group.GetInheritableActions(exludeComps));
                }
                else
                {
                    if (exludeComps == null || (exludeComps != null && !Array.Exists(exludeComps, x => x == comp.Name)))
                        actions.AddRange(comp.ComponentInheritableActions);
                }
            }

            actions.AddRange(this.ComponentInheritableActions);
            return actions;
        }

        /// <summary>
        /// Pulisce l'eventuale codice delle actions.
        /// </summary>
        public override void CleanAction()
        {
            base.CleanAction();
            this._items.ForEach(delegate(AbstractComponent c)
            {
                c.CleanAction();
            });
        }

        /// <summary>
        /// Disattiva il disegno dello sfondo nei gruppi contenuti, ricorsivamente.
        /// </summary>
        public void RemoveDrawBackgroundOnRenderFromChildren(bool removeComponentCode)
        {
            var gruppos = _items.Where(x => x is AbstractGroup);
            foreach (var grp in gruppos)
            {
                var group = (AbstractGroup)grp;
                if (group.DrawBackgroundOnRender)
                {
                    group.DrawBackgroundOnRender = false;
                    if (removeComponentCode)
                    {
                        group.ComponentCode = string.Empty;
                    }
                }
                group.RemoveDrawBackgroundOnRenderFromChildren(removeComponentCode);
            }
        }

        /// <summary>
        /// Pulisce l'eventuale codice delle actions inheritable.
        /// </summary>
        public override void CleanInheritableAction()
        {
            base.CleanInheritableAction();
            _items.ForEach(delegate(AbstractComponent c)
            {
                c.CleanInheritableAction();
            });
        }

        /// <summary>
        /// Aggiunge component.
        /// </summary>
        /// <param name="component"></param>
        public void Add(AbstractComponent component)
        {
            _items.Add(component);
        }

        /// <summary>
        /// Inserisce in posizione index.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="component"></param>
        public void Insert(int index, AbstractComponent component)
        {
            _items.Insert(index, component);
        }

        /// <summary>
        /// Aggiunge una lista di componenti.
        /// </summary>
        /// <param name="componentList"></param>
        public void AddRange(List<AbstractComponent> componentList)
        {
            _items.AddRange(componentList);
        }

        /// <summary>
        /// Aggiunge una serie di componenti.
        /// </summary>
        /// <param name="componentList">elenco di componenti da aggiungere</param>
        public void AddRange(params AbstractComponent[] componentList)
        {
            _items.AddRange(componentList);
        }

        /// <summary>
        /// Ritorna il numero di componenti contenuti nel gruppo.
        /// </summary>
        /// <returns></returns>
        public override int NumberOfItems()
        {
            int count = 0;
            _items.ForEach(delegate(AbstractComponent component) 
            {
                if (component != null) 
                    count += component.NumberOfItems(); 
            });
            return count;
        }

        /// <summary>
        /// Cerca tra i componenti contenuti nel gruppo il componente il cui nome corrisponde a quello specificato.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public AbstractComponent FindByName(string name)
        {
            foreach (AbstractComponent component in _items)
            {
                if (component.Name == name)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// Restituisce la lista dei componenti contenuti nel gruppo.
        /// </summary>
        public List<AbstractComponent> Items 
        { 
            get { return _items; } 
        }

        /// <summary>
        /// Restituisce la lista dei componenti contenuti nel gruppo.
        /// </summary>
        public List<AbstractComponent> Children
        {
            get { return _items; }
        }

        /// <summary>
        /// Get if this group is empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return _items.Count < 1; }
        }

        /// <summary>
        /// Get if this group has actions associated.
        /// </summary>
        public bool hasActions
        {
            get { return this.CountActions() > 0; }
        }

        public bool DrawBackgroundOnRender
        {
            get
            {
                return _drawBackground;
            }
            set
            {
                _drawBackground = value;
            }
        }
    }
}
