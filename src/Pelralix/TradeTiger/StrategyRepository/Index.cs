using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Pelralix.TradeTiger.StrategyRepository
{
    /// <summary>
    /// Index Class
    /// </summary>
   [Serializable]
    public class Index : CheckItemBase
    {
        #region Private Members

        /// <summary>
        /// Index Id
        /// </summary>
        private String indexId;

        /// <summary>
        /// Index Name
        /// </summary>
        private String indexName;

        /// <summary>
        /// Scrips which are under this index
        /// </summary>
        private ObservableCollection<Scrip> scrips = new ObservableCollection<Scrip>();

        /// <summary>
        /// The parent
        /// </summary>
        private Strategy parent;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Index" /> class.
        /// </summary>
        public Index()
        {
            // Both lists are created here so AddScrip and the change handler can use them without
            // a null check.
            GreenBullet = new List<CheckItemBase>();
            RedBullet = new List<CheckItemBase>();
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        public Strategy Parent
        {
            get { return parent; }
            set
            {
                parent = value;
            }
        }

        /// <summary>
        /// Gets or sets the index ID.
        /// </summary>
        /// <value>
        /// The index ID.
        /// </value>
        public String IndexID
        {
            get
            {
                return indexId;
            }
            set
            {
                base.NotifyPropertyChanged("IndexID", ref indexId, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the index.
        /// </summary>
        /// <value>
        /// The name of the index.
        /// </value>
        public String IndexName
        {
            get
            {
                return indexName;
            }
            set
            {
                base.NotifyPropertyChanged("IndexName", ref indexName, value);
            }
        }

        /// <summary>
        /// Gets the scrips.
        /// </summary>
        /// <value>
        /// The scrips.
        /// </value>
        public ObservableCollection<Scrip> Scrips
        {
            get
            {
                return scrips;
            }
        }

        /// <summary>
        /// Adds the scrip.
        /// </summary>
        /// <param name="scrip">The scrip.</param>
        public void AddScrip(Scrip scrip)
        {
            // The scrip goes into RedBullet, not into the Scrips collection, so Scrips stays as it
            // was.
            RedBullet.Add(scrip);

            // Adding the same scrip twice subscribes twice, so its selection changes would be
            // handled twice.
            scrip.PropertyChanged += scrip_PropertyChanged;
            // The back link lets the scrip find this index as one of its parents.
            scrip.GreenBullet.Add(this);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Feature to flow the isselected property 
        /// if all the dependent or child(scrip)item are selected then its parent(index) should
        /// also be selected. only isselected property flows in up not down
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        void scrip_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of IsSelected is passed upward; other property changes are ignored.
            if (String.Equals(e.PropertyName, "IsSelected"))
            {
                foreach (CheckItemBase item in this.GreenBullet)
                {
                    // Each GreenBullet entry is treated as a Strategy; any other kind gives null
                    // and the next call throws.
                    Strategy strategy = item as Strategy;
                    strategy.GetSelectedInformation("Index");
                }
            }
        }

        #endregion Private Methods
    }
}
