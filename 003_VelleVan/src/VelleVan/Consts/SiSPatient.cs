/*
 * Patient list item that also feeds an edit form: input fields come with matching error strings,
 * button states travel as SiSItemInfoBase objects, and nullable flags enable saving and deleting.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPatient : SiSListItemInfoBase
    {
        /// <summary>
        /// Buttons are described by SiSItemInfoBase objects; all four start as null.
        /// </summary>
        public SiSItemInfoBase m_AddCaseButtonInfo;
        public List<string> m_aDentistList;
        public bool? m_bAutoEdit;
        public bool? m_bInsufficientData;
        public string m_CameraType;
        public SiSItemInfoBase m_CancelButtonInfo;
        /// <summary>
        /// Dates are plain strings, so no date format is checked here.
        /// </summary>
        public string m_DateOfBirth;
        /// <summary>
        /// Each Error string sits beside the value field it belongs to, such as m_DateOfBirth and
        /// m_DateOfBirthError.
        /// </summary>
        public string m_DateOfBirthError;
        public string m_Dentist;
        public string m_DentistError;
        public string m_DentistUUID;
        public SiEDisplayType m_eDisplayType;
        public SiEExtendedLicense m_eExtendedLicense;
        public string m_ExtId;
        public string m_ExtIdError;
        public string m_FirstName;
        public string m_FirstNameError;
        public string m_LastName;
        public string m_LastNameError;
        public string m_PictureGUID;
        public string m_Product;
        public string m_ProductVersion;
        public SiSItemInfoBase m_SaveAndAddButtonInfo;
        public SiSItemInfoBase m_SaveButtonInfo;
        public string m_sCaseGUID;
        public string m_sUUID;
        public bool? m_tsIsDeleteEnabled;
        public bool? m_tsIsSaveEnabled;
    }
}
