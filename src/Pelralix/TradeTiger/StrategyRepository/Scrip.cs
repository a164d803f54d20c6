/*
 * Defines a serializable scrip entry built on CheckItemBase, holding its name, code, id, exchange,
 * version and active flag. Only the ScripName setter raises change notification and records a
 * last-updated time; the other properties are plain fields.
 */
namespace Pelralix.TradeTiger.StrategyRepository
{
    #region Using Directives

    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    #endregion

    [Serializable]
    public class Scrip : CheckItemBase
    {
        #region Member Variables...
        int exchangeID;
        string version;
        bool active;
        #endregion

        #region Constructor

        public Scrip()
        {            
            // The base Parent list starts empty, while the List of Index named Parent declared
            // here hides it and stays null until assigned.
            base.Parent = new List<CheckItemBase>();            
        }

        #endregion
        List<Index> parent;

        string scripName;

        public override string ToString()
        {
            // Returns null when ScripName was never set.
            return this.scripName;
        }

        public List<Index> Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public string ScripName
        {
            get { return scripName; }
            set
            {
                this.NotifyPropertyChanged<string>(KeyName.ScripName, ref scripName, value);
                // Runs on every assignment, even one with an unchanged value, after
                // NotifyPropertyChanged.
                this.SetLastUpdatedTime(this.GetType());
            }
        }

       

        public int ExchangeID
        {
            get { return exchangeID; }
            set { exchangeID = value; }
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public bool isActive
        {
            get { return active; }
            set { active = value; }
        }



        public string ScripCode { get; set; }

        public int Id { get; set; }
    }
}
