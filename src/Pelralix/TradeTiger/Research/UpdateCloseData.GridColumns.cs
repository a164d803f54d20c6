using System;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The close-advice grid's columns as UpdateCloseResearchCall fills, edits and reads them (its .xaml
    /// binds them by these names, and the screen finds the columns by the names Constants holds: BookLevel,
    /// T1Live, T1Hit, T2Live, T2Hit, T3Live, PartialLots, VolumeSetup, Rank). Each setter raises
    /// PropertyChanged, as the other properties do.
    /// </summary>
    public partial class UpdateCloseData
    {
        private string script;
        private string bookLevel;
        private float t1Live;
        private float t1Hit;
        private float t2Live;
        private float t2Hit;
        private float t3Live;
        private int partialLots;
        private long volumeSetup;
        private string rank;

        public String Script
        {
            get
            {
                return this.script;
            }

            set
            {
                this.script = value;
                this.OnPropertyChanged("Script");
            }
        }
        public String BookLevel
        {
            get
            {
                return this.bookLevel;
            }

            set
            {
                this.bookLevel = value;
                this.OnPropertyChanged("BookLevel");
            }
        }
        public float T1Live
        {
            get
            {
                return this.t1Live;
            }

            set
            {
                this.t1Live = value;
                this.OnPropertyChanged("T1Live");
            }
        }
        public float T1Hit
        {
            get
            {
                return this.t1Hit;
            }

            set
            {
                this.t1Hit = value;
                this.OnPropertyChanged("T1Hit");
            }
        }
        public float T2Live
        {
            get
            {
                return this.t2Live;
            }

            set
            {
                this.t2Live = value;
                this.OnPropertyChanged("T2Live");
            }
        }
        public float T2Hit
        {
            get
            {
                return this.t2Hit;
            }

            set
            {
                this.t2Hit = value;
                this.OnPropertyChanged("T2Hit");
            }
        }
        public float T3Live
        {
            get
            {
                return this.t3Live;
            }

            set
            {
                this.t3Live = value;
                this.OnPropertyChanged("T3Live");
            }
        }
        public int PartialLots
        {
            get
            {
                return this.partialLots;
            }

            set
            {
                this.partialLots = value;
                this.OnPropertyChanged("PartialLots");
            }
        }
        public long VolumeSetup
        {
            get
            {
                return this.volumeSetup;
            }

            set
            {
                this.volumeSetup = value;
                this.OnPropertyChanged("VolumeSetup");
            }
        }
        public String Rank
        {
            get
            {
                return this.rank;
            }

            set
            {
                this.rank = value;
                this.OnPropertyChanged("Rank");
            }
        }
    }
}
