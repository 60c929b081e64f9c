/*
 * Keeps the patient being edited between messages. Once ConnectToMessageHandler registers
 * OnPatientArrived, each arriving patient becomes the stored record and fills the five property
 * data objects with its values and errors. ApplyData writes the edited values back into that
 * stored record and posts it as a modify-start message.
 */
namespace SiCommonGUI.ViewModel
{
	using VelleVan;
	using VelleVan.Consts;

	/// <summary>
	/// View model of the patient data input card: shows the values and errors of the patient the
	/// core sends and sends the entered values back with that patient.
	/// </summary>
	public class SiCPatientDataInputCardViewModel
	{
		/// <summary>
		/// Starts as an empty patient, so calling ApplyData before any patient arrives posts a
		/// fresh record.
		/// </summary>
		private SiSPatient _patient = new SiSPatient();

		public SiCPatientDataInputCardPropertyData LastName { get; } = new SiCPatientDataInputCardPropertyData();

		public SiCPatientDataInputCardPropertyData FirstName { get; } = new SiCPatientDataInputCardPropertyData();

		public SiCPatientDataInputCardPropertyData DateOfBirth { get; } = new SiCPatientDataInputCardPropertyData();

		public SiCPatientDataInputCardPropertyData PatientId { get; } = new SiCPatientDataInputCardPropertyData();

		public SiCPatientDataInputCardPropertyData Dentist { get; } = new SiCPatientDataInputCardPropertyData();

		public void ConnectToMessageHandler()
		{
			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPatientShowDetailsLevel2)).Register(new SiCAPIMessageHandler<SiSPatient>.MsgDelegate(OnPatientArrived));
		}

		public void DisconnectFromMessageHandler()
		{
			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIPatientShowDetailsLevel2)).Unregister(new SiCAPIMessageHandler<SiSPatient>.MsgDelegate(OnPatientArrived));
		}

		/// <summary>
		/// Sends the entered values as the data of the patient shown.
		/// </summary>
		public void ApplyData()
		{
			_patient.m_LastName = LastName.Value;
			_patient.m_FirstName = FirstName.Value;
			_patient.m_DateOfBirth = DateOfBirth.Value;
			_patient.m_ExtId = PatientId.Value;
			_patient.m_Dentist = Dentist.Value;
			// Only these five fields are overwritten, so all other fields of the posted patient
			// are as they arrived.
			SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionPatientModifyStart(_patient));
		}

		private void OnPatientArrived(SiSPatient patient)
		{
			// Stored so that ApplyData later sends the edited values along with this patient's
			// other fields.
			_patient = patient;
			Show(LastName, patient.m_LastName, patient.m_LastNameError);
			Show(FirstName, patient.m_FirstName, patient.m_FirstNameError);
			Show(DateOfBirth, patient.m_DateOfBirth, patient.m_DateOfBirthError);
			Show(PatientId, patient.m_ExtId, patient.m_ExtIdError);
			Show(Dentist, patient.m_Dentist, patient.m_DentistError);
		}

		private static void Show(SiCPatientDataInputCardPropertyData property, string value, string error)
		{
			// Null values and errors become empty strings, so a field the new patient leaves unset
			// clears what the previous patient showed.
			property.Value = value ?? string.Empty;
			property.SetError(error ?? string.Empty);
		}
	}
}
