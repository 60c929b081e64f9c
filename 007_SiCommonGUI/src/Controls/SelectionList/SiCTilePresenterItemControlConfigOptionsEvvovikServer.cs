using VelleVan;
using VelleVan.Consts;
using VelleVan.Defines;
using FenraNo.InputControls;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SiCommonGUI.Managers;
using CommandBinding = System.Windows.Input.CommandBinding;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Tile presenter item for the server network configuration option.
    /// </summary>
    [TemplatePart(Name = "PART_IPAddress", Type = typeof(SiCIPAddressTextBox))]
    [TemplatePart(Name = "PART_IPPort", Type = typeof(SiCIPPortTextBox))]
    [TemplatePart(Name = "PART_DiscoveryIPAddress", Type = typeof(SiCIPAddressTextBox))]
    [TemplatePart(Name = "PART_DiscoveryIPPort", Type = typeof(SiCIPPortTextBox))]
    partial class SiCTilePresenterItemControlConfigOptionsEvvovikServer : SiCTilePresenterItemControl
    {

        /// <summary>
        /// This is one entry of the lock timeout choice list, shown through ToString.
        /// </summary>
        public class LockTimeoutIntervalItem
        {
            public int Minutes { get; set; }

            public override string ToString()
            {
                // This is the display text for each list entry, for example "15 " followed by the
                // translated minutes word.
                return Minutes.ToString() + " "+SiCLanguageManager.TranslateString("IDS_eCO_EvvovikServerMinutes", "");
            }
        }

        private int _selectedLockTimeoutIndex = 0;
        private bool _isLockTimeoutEnabled = false;
        public List<LockTimeoutIntervalItem> LockTimeoutIntervalItemsList
        {
            get
            {
                // The selection is kept as a position in this list, not as minutes. Reordering or
                // inserting entries therefore changes which interval an index means. A new list is
                // built on every access, so item identity is not stable between calls.
                List<LockTimeoutIntervalItem> lockTimeoutIntervalItemsList = new List<LockTimeoutIntervalItem>() {
                    new LockTimeoutIntervalItem() { Minutes = 5 },
                    new LockTimeoutIntervalItem() { Minutes = 10 },
                    new LockTimeoutIntervalItem() { Minutes = 15 },
                    new LockTimeoutIntervalItem() { Minutes = 30 },
                    new LockTimeoutIntervalItem() { Minutes = 60 }
                   
                };
                return lockTimeoutIntervalItemsList;
            }
        }

        /// <summary>
        /// This is an index into LockTimeoutIntervalItemsList, or -1 when the stored interval
        /// matches no entry.
        /// </summary>
        public int SelectedLockTimeoutIndex
        {
            get => _selectedLockTimeoutIndex;
            set
            {
                if (_selectedLockTimeoutIndex != value)
                {
                    _selectedLockTimeoutIndex = value;
                    OnPropertyChanged(nameof(SelectedLockTimeoutIndex));
                }
            }
        }
        public bool IsLockTimeoutEnabled
        {
            get => _isLockTimeoutEnabled;
            set
            {
                if(_isLockTimeoutEnabled != value)
                {
                    _isLockTimeoutEnabled = value;
                    OnPropertyChanged(nameof(IsLockTimeoutEnabled));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
             // Listeners are notified before the value is persisted, so bound controls update even
             // if the manager call throws.
             PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // A negative index means no list entry is selected, and indexing the list with it
            // would throw. So the interval is persisted only for a real selection.
            if (propertyName == nameof(SelectedLockTimeoutIndex) && SelectedLockTimeoutIndex > -1)
            {
                SiCUsersManager.Instance.SetLockTimeoutInterval(LockTimeoutIntervalItemsList[SelectedLockTimeoutIndex].Minutes);
                return;
            }
            if (propertyName == nameof(IsLockTimeoutEnabled))
            {
                SiCUsersManager.Instance.SetIsLockTimeoutEnabled(IsLockTimeoutEnabled);
                return;
            }

        }

        /// <summary>
        /// Initializing constructor
        /// </summary>
        public SiCTilePresenterItemControlConfigOptionsEvvovikServer()
        {
            // The binding sits on the control itself, so TestCommand raised from inside the
            // template routes up to these handlers.
            this.CommandBindings.Add(new CommandBinding(_testCommand, OnTestExecuted, OnTestCanExecute));

            int storedInterval = SiCUsersManager.Instance.GetLockTimeoutInterval();
            // FindIndex returns -1 when the stored interval is not one of the five offered values.
            // In that case the setter still raises a change, but OnPropertyChanged skips the
            // write-back because of its > -1 guard. When the stored value is found at a non-zero
            // index, that same change writes the stored minutes straight back to SiCUsersManager.
            // For example, 30 gives index 3, and 30 is written again.
            SelectedLockTimeoutIndex = LockTimeoutIntervalItemsList.FindIndex(item => item.Minutes == storedInterval);

            // The backing field starts as false, so a stored true raises a change here and is
            // written back to SiCUsersManager once during construction. A stored false raises no
            // change.
            IsLockTimeoutEnabled = SiCUsersManager.Instance.GetIsLockTimeoutEnabled();

        }

        #region Properties
        #region EvvovikServerIP
        /// <summary>
        /// Gibt zurück oder setzt die Evvovik Server IP Adresse.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt die Evvovik Server IP Adresse.")]
        public string EvvovikServerIP
        {
            get { return (string)this.GetValue(EvvovikServerIPProperty); }
            set { this.SetValue(EvvovikServerIPProperty, value); }
        }
        #endregion
        #region EvvovikServerIPPort

        /// <summary>
        /// DependencyProperty für den entsprechenden Port vom Server.
        /// </summary>
        public static readonly DependencyProperty EvvovikServerIPPortProperty =
            DependencyProperty.Register("EvvovikServerIPPort", typeof(string), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(string.Empty, EvvovikServerIPPortPropertyChanged));

        /// <summary>
        /// Gibt zurück oder setzt den entsprechenden Port zur Evvovik Server IP Adresse.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt den entsprechenden Port zur Evvovik Server IP Adresse.")]
        public string EvvovikServerIPPort
        {
            get { return (string)this.GetValue(EvvovikServerIPPortProperty); }
            set { this.SetValue(EvvovikServerIPPortProperty, value); }
        }
        #endregion
        #region DiscoveryIP

        /// <summary>
        /// DependencyProperty für die IP-Adresse vom Discovery Server.
        /// </summary>
        public static readonly DependencyProperty DiscoveryIPProperty =
            DependencyProperty.Register("DiscoveryIP", typeof(string), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(string.Empty, DiscoveryIPPropertyChanged));

        /// <summary>
        /// Gibt zurück oder setzt die Dicovery IP Adresse.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt die Dicovery IP Adresse.")]
        public string DiscoveryIP
        {
            get { return (string)this.GetValue(DiscoveryIPProperty); }
            set { this.SetValue(DiscoveryIPProperty, value); }
        }
        #endregion
        #region DiscoveryIPPort

        /// <summary>
        /// DependencyProperty für die das Port vom Discovery Server.
        /// </summary>
        public static readonly DependencyProperty DiscoveryIPPortProperty =
            DependencyProperty.Register("DiscoveryIPPort", typeof(string), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(string.Empty, DiscoveryIPPortPropertyChanged));

        /// <summary>
        /// Gibt zurück oder setzt den entsprechenden Port zur Dicovery IP Adresse.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt den entsprechenden Port zur Dicovery IP Adresse.")]
        public string DiscoveryIPPort
        {
            get { return (string)this.GetValue(DiscoveryIPPortProperty); }
            set { this.SetValue(DiscoveryIPPortProperty, value); }
        }
        #endregion
        #region IsEvvovikServerIPAuto

        /// <summary>
        /// DependencyProperty für das False vom True vom bool value.
        /// </summary>
        public static readonly DependencyProperty IsEvvovikServerIPAutoProperty =
            DependencyProperty.Register("IsEvvovikServerIPAuto", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(false, IsEvvovikServerIPAutoPropertyChanged));

        /// <summary>
        /// Gibt zurück oder setzt einen Wert, der festlegt ob die Evvovik Server IP Adresse automatisch gesucht wird True oder manuell gesetzt werden muss False.
        /// Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob die Evvovik Server IP Adresse automatisch gesucht wird True oder manuell gesetzt werden muss False. Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.")]
        public bool IsEvvovikServerIPAuto
        {
            get { return (bool)this.GetValue(IsEvvovikServerIPAutoProperty); }
            set { this.SetValue(IsEvvovikServerIPAutoProperty, value); }
        }
        #endregion
        #region IsEvvovikServerIPManual
        /// <summary>
        /// DependencyProperty für das True vom False vom bool value.
        /// </summary>
        public static readonly DependencyProperty IsEvvovikServerIPManualProperty =
            DependencyProperty.Register("IsEvvovikServerIPManual", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer),
            new FrameworkPropertyMetadata(false, IsEvvovikServerIPManualPropertyChanged));
        /// <summary>
        /// Gibt zurück oder setzt einen Wert, der festlegt ob die Evvovik Server IP Adresse manuell gesetzt wird True oder automatisch gesucht wird False.
        /// Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob die Evvovik Server IP Adresse manuell gesetzt wird True oder automatisch gesucht wird False. Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.")]
        public bool IsEvvovikServerIPManual
        {
            get { return (bool)this.GetValue(IsEvvovikServerIPManualProperty); }
            set { this.SetValue(IsEvvovikServerIPManualProperty, value); }
        }
        #endregion
        #region IsDiscoveryIPAuto
        /// <summary>
        /// Gibt zurück oder setzt einen Wert, der festlegt ob die Evvovik Server IP Adresse automatisch gesucht wird True oder manuell gesetzt werden muss False.
        /// Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob die Evvovik Server IP Adresse automatisch gesucht wird True oder manuell gesetzt werden muss False. Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.")]
        public bool IsDiscoveryIPAuto
        {
            get { return (bool)this.GetValue(IsDiscoveryIPAutoProperty); }
            set { this.SetValue(IsDiscoveryIPAutoProperty, value); }
        }
        #endregion
        #region IsDiscoveryIPManual
        /// <summary>
        /// Gibt zurück oder setzt einen Wert, der festlegt ob die Discovery Server IP Adresse manuell gesetzt wird True oder automatisch gesucht wird False
        /// Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt ob die Discovery Server IP Adresse manuell gesetzt wird True oder automatisch gesucht wird False Auf Basis dieser Einstellung wird die manuelle Eingabe erst freigeschaltet.")]
        public bool IsDiscoveryIPManual
        {
            get { return (bool)this.GetValue(IsDiscoveryIPManualProperty); }
            set { this.SetValue(IsDiscoveryIPManualProperty, value); }
        }
        #endregion
        #region RadioMsgValue
        #endregion

        #region RadioMsgAddValue
        #endregion
        #region IsNetworkScanCheckedMsgValue

        /// <summary>
        /// DependencyProperty für den kernseitigen Wert der IsNetworkScanActive Checkbox
        /// </summary>
        public static readonly DependencyProperty IsNetworkScanCheckedMsgValueProperty = DependencyProperty.Register("IsNetworkScanCheckedMsgValue", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer), new FrameworkPropertyMetadata(true,null,IsNetworkScanCheckedMsgValueCoerceValue));
        /// <summary>
        /// Kernseitiger Wert für die IsNetworkScanActive Checkbox
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Kernseitiger Wert für die IsNetworkScanActive Checkbox")]
        public bool IsNetworkScanCheckedMsgValue
        {
            get { return (bool)this.GetValue(IsNetworkScanCheckedMsgValueProperty); }
            set { this.SetValue(IsNetworkScanCheckedMsgValueProperty, value); }
        }

        #endregion

        #region IsNetworkScanChecked
        /// <summary>
        /// Bool GUI-seitig definierte Property für CheckBox IsNetworkScanActive
        /// </summary>
        public static readonly DependencyProperty IsNetworkScanCheckedProperty =
                DependencyProperty.Register("IsNetworkScanChecked", typeof(bool), typeof(SiCTilePresenterItemControlConfigOptionsEvvovikServer), new FrameworkPropertyMetadata(true, IsNetworkScanCheckedPropertyChanged));

        /// <summary>
        /// GUI-seitiger Wert für die IsNetworkScanActive Checkbox
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("GUI-seitiger Wert für die IsNetworkScanActive Checkbox")]
        public bool IsNetworkScanChecked
        {
            get { return (bool)this.GetValue(IsNetworkScanCheckedProperty); }
            set { this.SetValue(IsNetworkScanCheckedProperty, value); }
        }
        #endregion

        #endregion
        #region Private methods
        #endregion
    }
}
