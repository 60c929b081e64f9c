/*
 * A WPF control for the stack archive view that holds no content itself; the content lives in
 * singleton archive models. While the control lives, it hooks the main window's PreviewKeyDown so
 * that Ctrl+A and Escape reach SiCStackArchiveModel when the mouse is over the main window.
 * Loading initializes the model's collections and unloading clears them. The search filter clear
 * action is forwarded to the restoration, blank and printing job models.
 */
using VelleVan.Consts;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// The content is held by the SiCStackArchive model singletons.
    /// </summary>
    public partial class SiCStackArchiveControl : Control, SiISelectionList, FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>
    {
        #region Private attributes
        SiESelectionListType _selectionListType;
        SiCSelectionListKey _selectionListKey;
        bool _isVisible;
        #endregion
        #region Properties
        /// <summary>
        /// Stores and returns the value set by the caller, with no other effect.
        /// </summary>
        public SiESelectionListType SelectionListType
        {
            get
            {
                return _selectionListType;
            }
            set
            {
                _selectionListType = value;
            }
        }
        public Type ContainerType
        {
            // Returns null rather than a container type.
            get { return null; }
        }

        #endregion
        public SiCStackArchiveControl()
            :base()
        {
            // The handler hooks the main window, so the shortcuts work wherever focus is inside
            // it. This happens at construction and on each load, if a main window exists at
            // that time.
            if (Application.Current?.MainWindow != null)
            {
                Application.Current.MainWindow.PreviewKeyDown += OnPreviewKeyDown;
            }
            this.Loaded += SiCStackArchiveControl_Loaded;
            this.Unloaded += SiCStackArchiveControl_Unloaded;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Keys are intercepted only while the mouse is over the main window; otherwise, or
            // when there is no main window, the event passes on unhandled.
            if (Application.Current?.MainWindow == null || Application.Current.MainWindow.IsMouseOver == false)
            {
                base.OnPreviewKeyDown(e);
                return;
            }

            // The modifier test uses a bit mask, so Ctrl+A also matches when Shift or Alt is held,
            // e.g. Ctrl+Shift+A.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (e.Key.Equals(Key.A))
                {
                    e.Handled = true;
                    SiCStackArchiveModel.Instance.OnCtrlAPressed();
                    return;
                }
            }
            // Escape is taken with or without modifiers, and marking it Handled keeps the preview
            // event from travelling further.
            if (e.Key.Equals(Key.Escape))
            {
                e.Handled = true;
                SiCStackArchiveModel.Instance.OnEscPressed();
                return;
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// The unload handler removes the key hook added in the constructor. Loaded adds it
        /// back, so after a reload the shortcuts still reach the model.
        /// </summary>
        private void SiCStackArchiveControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (Application.Current?.MainWindow != null)
            {
                Application.Current.MainWindow.PreviewKeyDown -= OnPreviewKeyDown;
            }
            // Pairs with InitializeCollections in the loaded handler, so each load and unload
            // cycle initializes and then clears the model's collections.
            SiCStackArchiveModel.Instance.ClearCollections();
        }

        private void SiCStackArchiveControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (Application.Current?.MainWindow != null)
            {
                // Removing before adding keeps exactly one subscription. On the first load the
                // constructor has already subscribed, and without the removal each key press would
                // run twice, e.g. OnCtrlAPressed would be called twice.
                Application.Current.MainWindow.PreviewKeyDown -= OnPreviewKeyDown;
                Application.Current.MainWindow.PreviewKeyDown += OnPreviewKeyDown;
            }
            SiCStackArchiveModel.Instance.InitializeCollections();
        }

        #region Filters' Functions
        public void OnSearchFilterClearButtonPressed(object source, RoutedEventArgs args)
        {
            // Forwards the same source and args to the restoration, blank and printing job models,
            // in that order.
            SiCStackArchiveRestorationModel.Instance.OnSearchFilterClearButtonPressed(source, args);
            SiCStackArchiveBlankModel.Instance.OnSearchFilterClearButtonPressed(source, args);
            SiCStackArchivePrintingJobModel.Instance.OnSearchFilterClearButtonPressed(source, args);
        }
        #endregion
        #region SiISelectionList
        public bool ShowOnCrystalLayer()
        {
            // Always returns true.
            return true;
        }

        #endregion SiISelectionList
    }
}
