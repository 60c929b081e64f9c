/*
 * Wraps one available-bur record from the mill selection data in a view model that can be bound
 * and raises change notifications. Assigning the Bur property, which the constructor does once,
 * copies and formats each displayed value from the record into properties: a minutes label, a
 * percentage string, flags, enums and two images. SetBrushFromGUID builds the images from the
 * resource manager's core bitmaps, and dummy application resources serve as fallback. The derived
 * setters are protected, so outside code changes the display only by reassigning Bur;
 * IsLastElement is the exception, and callers set it themselves.
 */
using System;
using System.Windows.Media;
using ApiResourceMgr = VelleVan.SiCAPIResourceManager;
using FenraNo.Manager;
using VelleVan.Consts;
using System.ComponentModel;

namespace SiCommonGUI.Controls.Mill
{
    // Inside the namespace, so that Helper names the class and not the namespace SiCommonGUI.Helper.
    using Helper = SiCommonGUI.Helpers.SiCWin32Helper;

    public class SiCMillBur : INotifyPropertyChanged
    {        
        /// <summary>
        /// The record last assigned through Bur; the other backing fields hold values derived from
        /// it.
        /// </summary>
        private SiSNewMillAvailableBur _bur;

        protected string _burTime;
        protected bool _isSelected;
        protected bool _isEnabled;
        protected uint _burFitness;
        protected string _burUsage;
        protected bool _IsCompatible;
        private int _burtype;
        private bool _isGrayed;
        private string _name;
        protected ImageSource _imageKey;
        protected ImageSource _gumKey;
        protected SiEMaterialClassMPGroupColor _material;
        protected SiEBurCondition _burCondition;
        protected uint _burFlags;
        /// <summary>
        /// Not taken from the record; only outside code sets it, through IsLastElement.
        /// </summary>
        protected bool _isLastElement;

        public SiCMillBur(SiSNewMillAvailableBur bur)
        {
            // Goes through the property setter so that the derived values are filled at
            // construction.
            Bur = bur;
        }
        
        public SiSNewMillAvailableBur Bur
        {
            get { return _bur; }
            set
            {
                // Translated label that is appended to the minute count below.
                string minutesLabel = SiCLanguageManager.TranslateString("IDS_eMO_Min", "");
                _bur = value;

                Name = _bur.m_sBurName;
                // Dividing by 60 turns the milled time into whole minutes when the field is an
                // integer type. For example, 150 gives "2 " followed by the label.
                BurTime = String.Format("{0} {1}", (_bur.m_uiMilledTime / 60), minutesLabel);
                // A fitness of 85 shows as "85 %"; BurFitness keeps the raw number.
                BurUsage = String.Format("{0} %", _bur.m_uiFitness);
                // A missing value counts as disabled. IsGrayed is its inverse, so after this
                // setter IsGrayed always equals !IsEnabled.
                bool enableStatus = (bool)(_bur.isEnabled.HasValue ? _bur.isEnabled : false);
                IsGrayed = !enableStatus;

                // Length is read directly, so the ID strings must not be null. Empty or
                // ignore-marked IDs skip the lookup.
                if (_bur.m_sImageID.Length > 0 && !VelleVan.Consts.SiSStringTemplates.IsIgnore(_bur.m_sImageID))
                {
                    ImageKey = SetBrushFromGUID(_bur.m_sImageID);
                }

                // The fallback runs only when no image is held. On a later reassignment with an
                // empty or ignored ID, the previous image therefore stays instead of the dummy.
                if (ImageKey == null)
                {
                    // TryFindResource yields null when the key is absent, and the as cast yields
                    // null for a resource that is not an image, so ImageKey can still end up null.
                    ImageKey = System.Windows.Application.Current.TryFindResource("IDI_BurDummy") as ImageSource;
                }

                if (_bur.m_sGumID.Length > 0 && !VelleVan.Consts.SiSStringTemplates.IsIgnore(_bur.m_sGumID))
                {
                    GumKey = SetBrushFromGUID(_bur.m_sGumID);
                }

                if (GumKey == null)
                {
                    GumKey = System.Windows.Application.Current.TryFindResource("IDI_GumDummy") as ImageSource;
                }

                BurType = _bur.m_iBurID;
                // Nullable flags default to false when unset, as enablement does above.
                IsCompatible = (bool)(_bur.isCompatible.HasValue ? _bur.isCompatible : false);
                IsSelected = (bool)(_bur.isSelected.HasValue ? _bur.isSelected : false);
                IsEnabled = (bool)(_bur.isEnabled.HasValue ? _bur.isEnabled : false);
                BurFitness = _bur.m_uiFitness;
                Material = _bur.m_eMaterial;
                BurCondition = _bur.m_eBurCondition;
                BurFlags = _bur.m_uiFlags;
            }
        }

        /// <summary>
        /// Returns the bitmap's ImageSource, or null when the resource manager yields no bitmap,
        /// conversion fails or any exception is thrown. Exceptions are swallowed, so a bad ID costs
        /// only the image.
        /// </summary>
        public virtual ImageSource SetBrushFromGUID(string guid)
        {
            try
            {
                var instance = ApiResourceMgr.Instance;
                IntPtr gumPixmap = instance.CloneCoreBitmap(guid);

                // A zero handle means there is no bitmap for this ID; null is then returned
                // without cleanup.
                if (gumPixmap != IntPtr.Zero)
                {
                    ImageBrush brush = null;
                    try
                    {
                        // A conversion exception leaves brush null, and execution falls through to
                        // the cleanup below.
                        brush = new ImageBrush(instance.CreateBitmapSource(gumPixmap));
                    }
                    catch(Exception ex)
                    {
                    }

                    if (brush != null && brush.ImageSource != null)
                    {
                        return brush.ImageSource;
                    }

                    // The native handle is released only when no usable image came from it; on
                    // success it is not deleted here.
                    Helper.DeleteObject(gumPixmap);
                }
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        public string BurTime 
        {
            get 
            { 
                return _burTime; 
            }
            // Raises PropertyChanged on every assignment, even when the value is unchanged; the
            // other properties follow the same pattern.
            protected set
            {
                _burTime = value;
                OnPropertyChanged(new PropertyChangedEventArgs("BurTime"));
            }
        }

        public bool IsSelected
        {
            get
            { 
                return _isSelected;
            }
            protected set
            {
                _isSelected = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsSelected"));
            }
        }

        public bool IsEnabled
        {
            get
            { 
                return _isEnabled;
            }
            protected set
            {
                _isEnabled = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsEnabled"));
            }
        }

        public uint BurFitness
        {
            get
            { 
                return _burFitness;
            }
            protected set
            {
                _burFitness = value;
                OnPropertyChanged(new PropertyChangedEventArgs("BurFitness"));
            }
        }

        public string BurUsage
        {
            get
            { 
                return _burUsage;
            }
            protected set
            {
                _burUsage = value;
                OnPropertyChanged(new PropertyChangedEventArgs("BurUsage"));
            }
        }

        public bool IsCompatible
        {
            get
            { 
                return _IsCompatible;
            }
            protected set
            {
                _IsCompatible = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsCompatible"));
            }
        }

        public int BurType
        {
            get
            { 
                return _burtype;
            }
            protected set
            {
                _burtype = value;
                OnPropertyChanged(new PropertyChangedEventArgs("BurType"));
            }
        }

        public bool IsGrayed
        {
            get
            { 
                return _isGrayed;
            }
            protected set
            {
                _isGrayed = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsGrayed"));
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            protected set
            {
                _name = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Name"));
            }
        }

        public ImageSource ImageKey
        {
            get
            {
                return _imageKey;
            }
            protected set
            {
                _imageKey = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ImageKey"));
            }
        }

        public ImageSource GumKey
        {
            get { return _gumKey; }
            protected set
            {
                _gumKey = value;
                OnPropertyChanged(new PropertyChangedEventArgs("GumKey"));
            }
        }

        public SiEMaterialClassMPGroupColor Material
        {
            get { return _material; }
            protected set
            {
                _material = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Material"));
            }
        }
        public SiEBurCondition BurCondition
        {
            get { return _burCondition; }
            protected set
            {
                _burCondition = value;
                OnPropertyChanged(new PropertyChangedEventArgs("BurCondition"));
            }
        }

        public uint BurFlags
        {
            get { return _burFlags; }
            protected set
            {
                _burFlags = value;
                OnPropertyChanged(new PropertyChangedEventArgs("BurFlags"));
            }
        }

        public bool IsLastElement
        {
            get
            {
                return _isLastElement;
            }
            // Public, unlike the other setters, so outside code can set it without reassigning
            // Bur.
            set
            {
                _isLastElement = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsLastElement"));
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public so that callers and subclasses can raise notifications. The null check covers the
        /// case where there are no subscribers.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, args);
            }
        }

        #endregion
    }
}
