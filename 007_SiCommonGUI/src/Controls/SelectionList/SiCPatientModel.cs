using System.Diagnostics;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using FenraNo.Base;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Wrapper für <see cref="SiSPatient"/>.
    /// </summary>
    [DebuggerDisplay("SiCPatientModel[FirstName={FirstName}, LastName={LastName}, IsSelected={IsSelected}, Uuid={Uuid}]")]
    public class SiCPatientModel : SiCSelectionListItemModel,
        System.IComparable
    {
        private string _firstName;
        private string _lastName;
        private string _dateOfBirth;
        private string _dentist;
        private string _extID;
        private string _uuid;

        /// <summary>
        /// Ordering for CompareTo. The comparer is set up with LastName as its property, so
        /// patients sort by surname.
        /// </summary>
        private readonly SiCAlphanumComparatorFast _defaultComparer;

        /// <summary>
        /// Gets the first name.
        /// </summary>
        public string FirstName
        {
            get => _firstName;
            private set => UpdateStringProperty(nameof(FirstName), newValue => _firstName = newValue, value);
        }

        /// <summary>
        /// Gets the lastname.
        /// </summary>
        public string LastName
        {
            get => _lastName;
            private set => UpdateStringProperty(nameof(LastName), newValue => _lastName = newValue, value);
        }

        /// <summary>
        /// Gets the dob.
        /// </summary>
        public string DateOfBirth
        {
            get => _dateOfBirth;
            private set => UpdateStringProperty(nameof(DateOfBirth), newValue => _dateOfBirth = newValue, value);
        }

        /// <summary>
        /// Gets the dentist.
        /// </summary>
        public string Dentist
        {
            get => _dentist;
            private set => UpdateStringProperty(nameof(Dentist), newValue => _dentist = newValue, value);
        }

        /// <summary>
        /// Gets the external id.
        /// </summary>
        public string ExtID
        {
            get => _extID;
            private set => UpdateStringProperty(nameof(ExtID), newValue => _extID = newValue, value);
        }

        /// <summary>
        /// Gets the Uuid.
        /// </summary>
        public string Uuid
        {
            get => _uuid;
            private set => UpdateStringProperty(nameof(Uuid), newValue => _uuid = newValue, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCPatientModel"/> class.
        /// </summary>
        public SiCPatientModel()
        {
            _defaultComparer = new SiCAlphanumComparatorFast()
            {
                PropertyName = nameof(LastName)
            };
        }


        /// <summary>
        /// Shared setter for all string properties. A value for which SiSStringTemplates.IsIgnore
        /// holds leaves the field untouched and raises no PropertyChanged. This lets a sender
        /// update some fields and leave the rest as they were.
        /// </summary>
        private void UpdateStringProperty(string propertyName, System.Action<string> propertySetter, string newValue)
        {
            if (!SiSStringTemplates.IsIgnore(newValue))
            {
                propertySetter(newValue);
                OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Aktualisiert die Daten/Eigenschaften des Models.
        /// </summary>
        /// <param name="info">neue Daten für Eigenschaften</param>
        protected override void Update(object info)
        {
            // Anything that is not a SiSPatient, null included, is ignored and the model keeps its
            // current values.
            var patient = info as SiSPatient;
            if (patient != null)
            {
                // Each assignment passes the ignore filter in UpdateStringProperty, so only the
                // fields the sender actually filled are replaced.
                FirstName = patient.m_FirstName;
                LastName = patient.m_LastName;
                DateOfBirth = patient.m_DateOfBirth;
                Dentist = patient.m_Dentist;
                ExtID = patient.m_ExtId;
                Uuid = patient.m_sUUID;

                // The flags are nullable. A missing value means no change, not false.
                if (patient.isEnabled.HasValue)
                {
                    IsEnabled = patient.isEnabled.Value;
                }
                if (patient.isVisible.HasValue)
                {
                    IsVisible = patient.isVisible.Value;
                }
                if (patient.isSelected.HasValue)
                {
                    IsSelected = patient.isSelected.Value;
                }                
            }
        }

        /// <summary>
        /// Vergleicht zwei SiCPatientModels.
        /// Das erste SiCPatientModel muss vom Typ SiCPatientModel sein.
        /// Das zweite SiCPatientModel kann vom Typ string oder SiCPatientModel sein.
        /// </summary>
        /// <param name="obj">anderes Objekt</param>
        /// <returns>der Vergleichswert (-1, 0, oder 1)</returns>
        public int CompareTo(object obj)
        {
            // Delegates to the comparer built in the constructor, so the order follows LastName.
            return _defaultComparer.Compare(this, obj);
        }
    }
}
