/*
 * Holds one input field's text and error message for a patient data card and raises
 * PropertyChanged when either changes. Values equal to the string ignore marker are dropped.
 */
namespace SiCommonGUI.ViewModel
{
	using System;
	using System.Windows;
	using System.ComponentModel;

	using VelleVan.Consts;

	public class SiCPatientDataInputCardPropertyData : INotifyPropertyChanged
	{
		private string _value;
		public string Value
		{
			get => _value;

			set
			{
				// The ignore marker never replaces the value, and assigning the same text raises
				// no notification.
				if (_value != value && !SiSStringTemplates.IsIgnore(value))
				{
					_value = value;
					OnPropertyChanged(nameof(Value));
				}
			}
		}

		private string _error;
		public string Error
		{
			get => _error;
		}

		public bool HasError
		{
			get => !string.IsNullOrEmpty(Error) && !SiSStringTemplates.IsIgnore(Error);
		}

		public void SetError(string errorMessage)
		{
			// Any message except the ignore marker is stored. Error and HasError are both
			// announced even if the text is unchanged.
			if (!SiSStringTemplates.IsIgnore(errorMessage))
			{
				_error = errorMessage;
				OnPropertyChanged(nameof(Error));
				OnPropertyChanged(nameof(HasError));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public SiCPatientDataInputCardPropertyData()
		{
			_value = String.Empty;
			_error = String.Empty;
		}
	}
}
