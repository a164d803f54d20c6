using System;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Input;
using A;
using StringTable = global::TradeTiger.StringTable;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace Pelralix.TradeTiger.ExchangeIndices
{
    // Decompiled generated code of PopUpIndices.xaml (InitializeComponent, Connect and the fields of
    // its named elements), which the build generates from the .xaml as well.
    public partial class PopUpIndices
    {
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (this.contentLoaded)
            {
                return;
            }
            this.contentLoaded = true;
            Uri resourceLocator = CID.A(StringTable.Get(1658), UriKind.Relative);
            BID.A(this, resourceLocator);
        }

        [EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("PresentationBuildTasks", "4.0.0.0"), DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.gridIndex = (Grid)target;
                    return;
                case 2:
                    this.tbIndexName = (TextBlock)target;
                    return;
                case 3:
                    this.tbPoints = (TextBlock)target;
                    DID.A(this.tbPoints, new TextCompositionEventHandler(this.tbPoints_TextInput));
                    return;
                case 4:
                    this.tbChange = (TextBlock)target;
                    return;
                case 5:
                    this.tbNetChange = (TextBlock)target;
                    return;
                case 6:
                    this.tbPercentChange = (TextBlock)target;
                    return;
                case 7:
                    this.gridAds = (Grid)target;
                    return;
                case 8:
                    this.tbAdsLabel = (TextBlock)target;
                    return;
                case 9:
                    this.tbEQStatus = (TextBlock)target;
                    DID.A(this.tbEQStatus, new TextCompositionEventHandler(this.tbStatus_TextInput));
                    return;
                case 10:
                    this.tbCommonStatus = (TextBlock)target;
                    DID.A(this.tbCommonStatus, new TextCompositionEventHandler(this.tbStatus_TextInput));
                    return;
                case 11:
                    this.tbFOStatusLabel = (TextBlock)target;
                    return;
                case 12:
                    this.tbFOStatus = (TextBlock)target;
                    DID.A(this.tbFOStatus, new TextCompositionEventHandler(this.tbStatus_TextInput));
                    return;
                case 13:
                    this.gridEQTurnover = (Grid)target;
                    return;
                case 14:
                    this.tbTurnoverLabel = (TextBlock)target;
                    return;
                case 15:
                    this.gridFOTurnover = (Grid)target;
                    return;
                default:
                    this.contentLoaded = true;
                    return;
            }
        }

        internal Grid gridIndex;
        internal TextBlock tbIndexName;
        internal TextBlock tbPoints;
        internal TextBlock tbChange;
        internal TextBlock tbNetChange;
        internal TextBlock tbPercentChange;
        internal Grid gridAds;
        internal TextBlock tbAdsLabel;
        internal TextBlock tbEQStatus;
        internal TextBlock tbCommonStatus;
        internal TextBlock tbFOStatusLabel;
        internal TextBlock tbFOStatus;
        internal Grid gridEQTurnover;
        internal TextBlock tbTurnoverLabel;
        internal Grid gridFOTurnover;
        private bool contentLoaded;
    }
}
