/*
 * Bindable model for one help entry that shows images at three sizes or a video, along with
 * caption, text, ID and selection state. The constructor sets every value and derives ItemType
 * from whether a video URI was given. Update later copies the text, images and selection from
 * another item. Every setter notifies unconditionally, even for an unchanged value.
 */
using System.Windows.Media;
using System;

namespace SiCommonGUI.ViewModel.Help
{
    public class SiCHelpItemViewModel : SiCViewModelBase
    {
        /// <summary>
        /// The constructor only ever produces eHIT_Image or eHIT_Video; eHIT_Undefinded appears
        /// only if ItemType is set directly.
        /// </summary>
        public enum EHelpItemType
        {
            eHIT_Undefinded,
            eHIT_Image,
            eHIT_Video
        }

        private ImageSource _imageSmallSource;
        private ImageSource _imageMediumSource;
        private ImageSource _imageLargeSource;
        private Uri _videoSource;
        private EHelpItemType _itemType;
        private string _itemCaption;
        private string _itemText;
        private uint _itemID;
        private bool _isSelected;

        /// <summary>
        /// Like the other properties here, notifies on every set with no change check.
        /// </summary>
        public uint ItemID { get {return _itemID; } set {_itemID = value; OnPropertyChanged("ItemID"); } 
        }
        public string ItemText { get { return _itemText; } set { _itemText = value; OnPropertyChanged("ItemText"); }}
        public string ItemCaption { get { return _itemCaption; } set { _itemCaption = value; OnPropertyChanged("ItemCaption"); }}
        public ImageSource SmallImage { get { return _imageSmallSource; } set { _imageSmallSource = value; OnPropertyChanged("SmallImage"); } }
        public ImageSource MediumImage { get { return _imageMediumSource; } set { _imageMediumSource = value; OnPropertyChanged("MediumImage"); } }
        public ImageSource LargeImage { get { return _imageLargeSource; } set { _imageLargeSource = value; OnPropertyChanged("LargeImage"); } }
        public Uri VideoSource { get { return _videoSource; } set { _videoSource = value; OnPropertyChanged("VideoSource"); } }
        public EHelpItemType ItemType { get { return _itemType; } set { _itemType = value; OnPropertyChanged("ItemType"); } }
        public bool IsSelected { get { return _isSelected; } set { _isSelected = value; OnPropertyChanged("IsSelected"); } }

        public SiCHelpItemViewModel(uint itemID, string itemCaption, string itemText, ImageSource imageSmall, ImageSource imageMedium, ImageSource imageLarge, Uri videoSource, bool isSelected = false)
        {
            ItemID = itemID;
            ItemCaption = itemCaption;
            ItemText = itemText;
            SmallImage = imageSmall;
            MediumImage = imageMedium;
            LargeImage = imageLarge;
            VideoSource = videoSource;
            IsSelected = isSelected;
            // A non-null video wins even when images are also given: passing both a Uri and three
            // images yields eHIT_Video.
            if (null != videoSource)
            {
                ItemType = EHelpItemType.eHIT_Video;
            }
            else
            {
                ItemType = EHelpItemType.eHIT_Image;
            }
        }

        /// <summary>
        /// VideoSource and ItemType are not copied, so they keep their constructor values: an item
        /// built with a video and updated from an image-only item still reports eHIT_Video with its
        /// old Uri. A null updateItem throws NullReferenceException.
        /// </summary>
        public void Update(SiCHelpItemViewModel updateItem)
        {
            ItemID = updateItem.ItemID;
            ItemCaption = updateItem.ItemCaption;
            ItemText = updateItem.ItemText;
            SmallImage = updateItem.SmallImage;
            MediumImage = updateItem.MediumImage;
            LargeImage = updateItem.LargeImage;
            IsSelected = updateItem.IsSelected;
        }
    }
    }
