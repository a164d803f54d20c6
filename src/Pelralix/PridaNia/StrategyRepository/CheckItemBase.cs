/*
 * Tri-state check box nodes that form a tree through their Children and Parents lists and keep
 * checks consistent in both directions. Setting IsChecked on a node pushes the same value down to
 * every child. Each change then walks upward and recomputes each ancestor as checked, unchecked or
 * mixed (null) from its children. Errors in any step are reported through GeneralEvents instead of
 * being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.PridaNia.Global;
using Pelralix.TradeTiger.Global;

namespace Pelralix.PridaNia.StrategyRepository
{
    using System.Collections.Generic;

    public class CheckItemBase : Notifier
    {
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        public List<CheckItemBase> Children
        {
            get
            {
                return this.children;
            }

            set
            {
                this.children = value;
            }
        }

        public List<CheckItemBase> Parents
        {
            get
            {
                return this.parents;
            }

            set
            {
                this.parents = value;
            }
        }

        /// <summary>
        /// Setting the same value returns at once, which stops the downward and upward passes from
        /// repeating on nodes already in the target state. A node whose Children list is not null,
        /// even if it is empty, takes the children path, and that path also updates ancestors. Only
        /// a node with null Children and non-null Parents goes straight to the ancestor update.
        /// </summary>
        public virtual bool? IsChecked
        {
            get
            {
                return this.isChecked;
            }

            set
            {
                if (this.isChecked == value)
                {
                    return;
                }

                this.NotifyPropertyChanged("IsChecked", ref this.isChecked, value);
                
                if (this.Children != null)
                {
                    this.UpdateChildrenStatus(value);
                }

                else if (this.Parents != null)
                {
                    this.UpdateAncesstorStatus(this);
                }
            }
        }

        /// <summary>
        /// Assigns through each child's IsChecked setter, so the value cascades to grandchildren,
        /// and a null status makes the whole subtree indeterminate. Ancestors are updated once,
        /// after all children are set. A null Children list throws, and the error is reported
        /// rather than propagated.
        /// </summary>
        public void UpdateChildrenStatus(bool? status)
        {
            try
            {
                foreach (CheckItemBase checkItem in this.Children)
                {
                    checkItem.IsChecked = status;
                }

                this.UpdateAncesstorStatus(this);
            }

            catch (System.Exception exception)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("Error: ", exception);
            }
        }

        /// <summary>
        /// Recurses upward from item, recomputing each parent and then that parent's own parents.
        /// When a node has several parents, a shared ancestor is recomputed once per path.
        /// </summary>
        public void UpdateAncesstorStatus(CheckItemBase item)
        {
            try 
            {
            if (item.Parents != null)
            {
                foreach (CheckItemBase checkItem in item.Parents)
                {
                    checkItem.UpdateParentStatus();
                    this.UpdateAncesstorStatus(checkItem);
                }
            }
            }
            catch (System.Exception exception)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("Error: ", exception);
            }
        }

        /// <summary>
        /// Derives the state from the children's stored fields: three children with two true and
        /// one false give null, and all three false give false. An empty list counts as all true.
        /// The field is written directly, so the children are not touched again.
        /// </summary>
        public void UpdateParentStatus()
        {
            try 
            {
            if (this.Children.Count(e => e.isChecked == true) == this.Children.Count)
            {
                this.isChecked = true;
            }
            else if (this.Children.Count(c => c.isChecked == false) == this.Children.Count)
            {
                this.isChecked = false;
            }
            else
            {
                this.isChecked = null;
            }

            this.NotifyPropertyChanged("IsChecked", ref this.isChecked, this.isChecked);
                            
            }
            catch (System.Exception exception)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("Error: ", exception);
            }
        }

        /// <summary>
        /// Counts depth by following only the first parent, so a root is 1 and a child of a root is
        /// 2. Any exception, such as an empty Parents list, gives 0.
        /// </summary>
        private static int Level(CheckItemBase item)
        {
            try 
            {
            int currentLevel = 1;

            for (; item.Parents != null; item = item.Parents[0])
            {
                currentLevel++;
            }

            return currentLevel;
            }
            catch (System.Exception exception)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("Error: ", exception);
                return 0;
            }
        }

        /// <summary>
        /// Starts unchecked, and is protected so that derived types overriding IsChecked can read
        /// it.
        /// </summary>
        protected bool? isChecked = false;
        private static List<CheckItemBase> checkedList = new List<CheckItemBase>();
        private string name;
        private List<CheckItemBase> children;
        private List<CheckItemBase> parents;
    }  
}
