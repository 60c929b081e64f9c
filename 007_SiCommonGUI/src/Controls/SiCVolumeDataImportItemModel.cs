/*
 * Holds one importable volume data set as a row of the import list. Its fields are dependency
 * properties, so changes reach bound views. A row is built from a SiSVolumeInfo and refreshed
 * through Update. Update first lets SiCSelectionListManager merge the shared item fields and then
 * always takes the ID. Each text field is taken only when the incoming value is non-empty, not an
 * ignore marker and different from the current one. The import control's PrepareResponseData reads
 * these properties back into a SiSVolumeInfo for outgoing messages.
 */
using System;
using System.ComponentModel;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using FenraNo.Base;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// model of an importable volume data set
    /// </summary>
	public class SiCVolumeDataImportItemModel : SiCSelectableItemsNotifyObject<SiCVolumeDataImportItemModel>, SiISelectionListItem
    {
        #region Dependency Properties

        /// <summary>
        /// The default has to be the uint literal 0U. Registration checks the default against the
        /// property type, so a plain int 0 would throw.
        /// </summary>
        public static readonly DependencyProperty IDProperty =
			DependencyProperty.Register(
				"ID", 
				typeof(uint),
				typeof(SiCVolumeDataImportItemModel), 
			    new FrameworkPropertyMetadata(0U));

        [Browsable(true), Category("Evvovik"), Description("ID")]
        public uint ID
        {
            get
            {
                return (uint)GetValue(IDProperty);
            }
            set
            {
                SetValue(IDProperty, value);
            }
        }

		/// <summary>
		/// Every text property defaults to String.Empty rather than null, so before any update the
		/// comparisons in Update are made against an empty string.
		/// </summary>
		public static readonly DependencyProperty PatientNameProperty =
			DependencyProperty.Register(
				"PatientName",
				typeof(string),
				typeof(SiCVolumeDataImportItemModel),
				new FrameworkPropertyMetadata(String.Empty));

		[Browsable(true), Category("Evvovik"), Description("Der Name des Patienten")]
		public string PatientName
		{
			get
			{
				return (string)GetValue(PatientNameProperty);
			}
			set
			{
				SetValue(PatientNameProperty, value);
			}
		}

	    public static readonly DependencyProperty DescriptionProperty =
		    DependencyProperty.Register(
			    "Description",
			    typeof(string),
			    typeof(SiCVolumeDataImportItemModel),
			    new FrameworkPropertyMetadata(String.Empty));

	    [Browsable(true), Category("Evvovik"), Description("Beschreibung")]
	    public string Description
	    {
		    get
		    {
			    return (string)GetValue(DescriptionProperty);
		    }
		    set
		    {
				SetValue(DescriptionProperty, value);
			}
	    }

	    public static readonly DependencyProperty BirthdateProperty =
		    DependencyProperty.Register(
			    "Birthdate",
			    typeof(string),
			    typeof(SiCVolumeDataImportItemModel),
			    new FrameworkPropertyMetadata(String.Empty));

	    [Browsable(true), Category("Evvovik"), Description("Geburtsdatum")]
	    public string Birthdate
	    {
		    get
		    {
			    return (string)GetValue(BirthdateProperty);
		    }
		    set
		    {
				SetValue(BirthdateProperty, value);
			}
	    }

	    public static readonly DependencyProperty ScanDateProperty =
		    DependencyProperty.Register(
			    "ScanDate",
			    typeof(string),
			    typeof(SiCVolumeDataImportItemModel),
			    new FrameworkPropertyMetadata(String.Empty));

	    [Browsable(true), Category("Evvovik"), Description("Aufnahmedatum")]
	    public string ScanDate
	    {
		    get
		    {	    
			    return (string)GetValue(ScanDateProperty);
		    }
		    set
		    {
				SetValue(ScanDateProperty, value);
			}
	    }

	    public static readonly DependencyProperty ProducerProperty =
		    DependencyProperty.Register(
			    "Producer",
			    typeof(string),
			    typeof(SiCVolumeDataImportItemModel),
			    new FrameworkPropertyMetadata(String.Empty));

	    [Browsable(true), Category("Evvovik"), Description("Hersteller")]
	    public string Producer
	    {
		    get
		    {	    
			    return (string)GetValue(ProducerProperty);
		    }
		    set
		    {
				SetValue(ProducerProperty, value);
			}
	    }

	    public static readonly DependencyProperty ResolutionProperty =
		    DependencyProperty.Register(
			    "Resolution",
			    typeof(string),
			    typeof(SiCVolumeDataImportItemModel),
			    new FrameworkPropertyMetadata(String.Empty));

	    [Browsable(true), Category("Evvovik"), Description("Auflösung")]
	    public string Resolution
	    {
		    get
		    {
			    return (string)GetValue(ResolutionProperty);
		    }
		    set
		    {
				SetValue(ResolutionProperty, value);
			}
	    }

	    public static readonly DependencyProperty PixelSizeProperty =
		    DependencyProperty.Register(
			    "PixelSize",
			    typeof(string),
			    typeof(SiCVolumeDataImportItemModel),
			    new FrameworkPropertyMetadata(String.Empty));

	    [Browsable(true), Category("Evvovik"), Description("Pixelgröße")]
	    public string PixelSize
	    {
		    get
		    {
			    return (string)GetValue(PixelSizeProperty);
		    }
		    set
		    {
				SetValue(PixelSizeProperty, value);
			}
	    }

	    /// <summary>
	    /// The import control copies this path back into outgoing messages. The folder, file and
	    /// load commands may replace it with a path of their own.
	    /// </summary>
	    public static readonly DependencyProperty DataSetPathProperty =
	        DependencyProperty.Register(
	            "DataSetPath",
	            typeof(string),
	            typeof(SiCVolumeDataImportItemModel),
	            new FrameworkPropertyMetadata(String.Empty));

	    [Browsable(true), Category("Evvovik"), Description("Datensatzpfad")]
	    public string DataSetPath
	    {
	        get
	        {
	            return (string)GetValue(DataSetPathProperty);
	        }
	        set
	        {
	            SetValue(DataSetPathProperty, value);
	        }
	    }

        #endregion

        #region constructors

        /// <summary>
        /// All initialisation goes through Update. With a null argument every property keeps its
        /// registered default.
        /// </summary>
        public SiCVolumeDataImportItemModel(SiSVolumeInfo vol)
        {
            Update(vol);
        }
        #endregion

        #region implementation of ISelectionListItem
        /// <summary>
        /// Takes an object to fit the list item interface. Anything that is not a SiSVolumeInfo,
        /// including null, leaves the item unchanged.
        /// </summary>
        public void Update(object info)
        {
            var volumeInfo = info as SiSVolumeInfo;

            if (volumeInfo != null)
            {
                // The shared base item fields are merged by the manager before this type's own
                // fields are copied.
                SiCSelectionListManager.MergeItemInfoBase(this, volumeInfo);

                // The ID is copied every time, even when it is 0. The text fields below are
                // filtered.
                ID = volumeInfo.m_uiID;


                // The same rule applies to each text field. An empty or ignore-marked value never
                // clears the old value, so partial updates keep earlier data. Example: with
                // PatientName "A", an incoming "" keeps "A", and an incoming "B" replaces it.
                if (!string.IsNullOrEmpty(volumeInfo.m_sPatientName) &&
                    !SiSStringTemplates.IsIgnore(volumeInfo.m_sPatientName) &&
                    volumeInfo.m_sPatientName != PatientName)
                {
                    PatientName = volumeInfo.m_sPatientName;
                }

                if (!string.IsNullOrEmpty(volumeInfo.m_sDescription) &&
                    !SiSStringTemplates.IsIgnore(volumeInfo.m_sDescription) &&
                    volumeInfo.m_sDescription != Description)
                {
                    Description = volumeInfo.m_sDescription;
                }

                if (!string.IsNullOrEmpty(volumeInfo.m_sBirthdate) &&
                    !SiSStringTemplates.IsIgnore(volumeInfo.m_sBirthdate) &&
                    volumeInfo.m_sBirthdate != Birthdate)
                {
                    Birthdate = volumeInfo.m_sBirthdate;
                }

                if (!string.IsNullOrEmpty(volumeInfo.m_sScanDate) &&
                    !SiSStringTemplates.IsIgnore(volumeInfo.m_sScanDate) &&
                    volumeInfo.m_sScanDate != ScanDate)
                {
                    ScanDate = volumeInfo.m_sScanDate;
                }

                if (!string.IsNullOrEmpty(volumeInfo.m_sProducer) &&
                    !SiSStringTemplates.IsIgnore(volumeInfo.m_sProducer) &&
                    volumeInfo.m_sProducer != Producer)
                {
                    Producer = volumeInfo.m_sProducer;
                }

                if (!string.IsNullOrEmpty(volumeInfo.m_sResolution) &&
                    !SiSStringTemplates.IsIgnore(volumeInfo.m_sResolution) &&
                    volumeInfo.m_sResolution != Resolution)
                {
                    Resolution = volumeInfo.m_sResolution;
                }

                if (!string.IsNullOrEmpty(volumeInfo.m_sPixelSize) &&
                    !SiSStringTemplates.IsIgnore(volumeInfo.m_sPixelSize) &&
                    volumeInfo.m_sPixelSize != PixelSize)
                {
                    PixelSize = volumeInfo.m_sPixelSize;
                }

                // The path follows the same rule. A partial update without a path keeps the one
                // the control would send.
                if (!string.IsNullOrEmpty(volumeInfo.m_sDataSetPath) &&
                    !SiSStringTemplates.IsIgnore(volumeInfo.m_sDataSetPath) &&
                    volumeInfo.m_sDataSetPath != DataSetPath)
                {
                    DataSetPath = volumeInfo.m_sDataSetPath;
                }
            }
        }
        #endregion
    }
}
