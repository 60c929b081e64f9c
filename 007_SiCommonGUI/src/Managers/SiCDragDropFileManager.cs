/*
 * Turns WPF file drag-and-drop on registered controls into request messages and answers each drag
 * with the effect held in DragDropEffect. Register hooks the preview drag events of a UIElement or
 * ContentElement and records which SiEDragDropTarget it stands for. Enter, leave and drop post a
 * request through the adapter carrying the action, target and dragged paths; DragOver only reports
 * the current effect. The adapter writes replies back into DragDropEffect, so the effect shown is
 * whatever value it holds when a handler runs. Drags without a non-empty file drop list post
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Managers
{
    internal class SiCDragDropFileManager
    {
        #region Singleton

        private static SiCDragDropFileManager instance;
        public static SiCDragDropFileManager Instance
        {
            get
            {
                InitInstance();
                return instance;
            }
        }

        internal static void InitInstance()
        {
            if (instance == null)
            {
                instance = new SiCDragDropFileManager();
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Last effect written by the adapter; holds the enum's zero value until first set.
        /// </summary>
        private SiEDragDropEffect _dragDropEffect;

        /// <summary>
        /// Maps each registered control to its target. DependencyObject keeps reference equality,
        /// so lookups match the exact control instance.
        /// </summary>
        private Dictionary<object, SiEDragDropTarget> _dictDropTargets = new Dictionary<object, SiEDragDropTarget>();
        /// <summary>
        /// One adapter per manager, and the manager is shared, so every registered control posts
        /// through the same selection-list key.
        /// </summary>
        private SiCDragDropFileManagerMessageAdapter _messageAdapter = new SiCDragDropFileManagerMessageAdapter();
        #endregion

        #region Constructor

        private SiCDragDropFileManager()
        {
        }

        #endregion

        #region Public interface
        /// <summary>
        /// Register each control once: a second call attaches the four handlers again, so each
        /// event would post twice, while the map keeps a single entry.
        /// </summary>
        public void Register(UIElement control, SiEDragDropTarget target)
        {
            control.AllowDrop = true;

            control.PreviewDragEnter += OnPreviewDragEnter;
            control.PreviewDragOver += OnPreviewDragOver;
            control.PreviewDragLeave += OnPreviewDragLeave;
            control.PreviewDrop += OnPreviewDrop;

            RegisterInternal(control, target);
        }

        public void Register(ContentElement control, SiEDragDropTarget target)
        {
            control.AllowDrop = true;

            control.PreviewDragEnter += OnPreviewDragEnter;
            control.PreviewDragOver += OnPreviewDragOver;
            control.PreviewDragLeave += OnPreviewDragLeave;
            control.PreviewDrop += OnPreviewDrop;

            RegisterInternal(control, target);
        }

        /// <summary>
        /// Removing any existing entry first keeps Add from throwing on a duplicate key; the latest
        /// target wins.
        /// </summary>
        private void RegisterInternal(object control, SiEDragDropTarget target)
        {
            UnregisterInternal(control);

            _dictDropTargets.Add(control, target);
        }

        /// <summary>
        /// The target argument is not used; the entry is found by the control alone. Removing
        /// handlers that were never attached does nothing.
        /// </summary>
        public void Unregister(UIElement control, SiEDragDropTarget controltarget)
        {
            control.AllowDrop = true;

            control.PreviewDragEnter -= OnPreviewDragEnter;
            control.PreviewDragOver -= OnPreviewDragOver;
            control.PreviewDragLeave -= OnPreviewDragLeave;
            control.PreviewDrop -= OnPreviewDrop;

            UnregisterInternal(control);
        }

        public void Unregister(ContentElement control, SiEDragDropTarget target)
        {
            control.AllowDrop = true;

            control.PreviewDragEnter -= OnPreviewDragEnter;
            control.PreviewDragOver -= OnPreviewDragOver;
            control.PreviewDragLeave -= OnPreviewDragLeave;
            control.PreviewDrop -= OnPreviewDrop;

            UnregisterInternal(control);
        }

        /// <summary>
        /// A control that is not in the map is ignored.
        /// </summary>
        private void UnregisterInternal(object control)
        {
            if (_dictDropTargets.ContainsKey(control))
            {
                _dictDropTargets.Remove(control);
            }
        }
        #endregion

        #region Event handling

        #region preview drop
        /// <summary>
        /// Posts DragDrop only when files are present, but marks every drop handled, so later Drop
        /// handlers on the route do not see it.
        /// </summary>
        private void OnPreviewDrop(object sender, DragEventArgs e)
        {
            if (ContainsFileList(e))
            {
                RequestDragDropEffect(sender, SiEDragDropAction.DragDrop, e);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Posts DragCancel, then reports DragDropEffect as it stands once the post returns.
        /// </summary>
        private void OnPreviewDragLeave(object sender, DragEventArgs e)
        {
            if (ContainsFileList(e))
            {
                RequestDragDropEffect(sender, SiEDragDropAction.DragCancel, e);

                e.Effects = TranslateDragDropEffect(DragDropEffect);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Posts nothing and repeats the last known effect on each mouse move.
        /// </summary>
        private void OnPreviewDragOver(object sender, DragEventArgs e)
        {
            if (ContainsFileList(e))
            {
                e.Effects = TranslateDragDropEffect(DragDropEffect);
                e.Handled = true;
            }
        }

        private void OnPreviewDragEnter(object sender, DragEventArgs e)
        {
            if (ContainsFileList(e))
            {
                RequestDragDropEffect(sender, SiEDragDropAction.DragEnter, e);

                e.Effects = TranslateDragDropEffect(DragDropEffect);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Casts e.Data to DataObject, so data of any other IDataObject type throws
        /// InvalidCastException. A drop list with zero entries counts as no files.
        /// </summary>
        private bool ContainsFileList(DragEventArgs e)
        {
            if (e == null || e.Data == null)
            {
                return false;
            }
            return ((DataObject)e.Data).ContainsFileDropList() && ((DataObject)e.Data).GetFileDropList().Count > 0;
        }

        /// <summary>
        /// Returns an empty collection instead of null when there is no data or no files.
        /// </summary>
        private StringCollection GetFileCollection(DragEventArgs e)
        {
            if (e == null || e.Data == null)
            {
                return new StringCollection();
            }

            if (!ContainsFileList(e))
            {
                return new StringCollection();
            }

            return ((DataObject)e.Data).GetFileDropList();
        }

        /// <summary>
        /// Copies the paths in their drop order into a List, because the request message takes a
        /// List&lt;string&gt;.
        /// </summary>
        private List<string> GetFileList(DragEventArgs e)
        {
            var list = new List<string>();

            StringCollection collection = GetFileCollection(e);
            if (collection != null)
            {
                foreach (string filename in collection)
                {
                    list.Add(filename);
                }
            }

            return list;
        }

        /// <summary>
        /// A sender that was never registered maps to None instead of throwing.
        /// </summary>
        private SiEDragDropTarget GetDropTargetForSender(object sender)
        {
            if (_dictDropTargets.ContainsKey(sender))
            {
                return _dictDropTargets[sender];
            }
            return SiEDragDropTarget.None;
        }

        #endregion
        #endregion

        #region Messaging

        public SiISelectionList MessageAdapter
        {
            get { return _messageAdapter; }
        }

        /// <summary>
        /// With e left null, the request carries an empty file list.
        /// </summary>
        private void RequestDragDropEffect(object sender, SiEDragDropAction action, DragEventArgs e = null)
        {
            _messageAdapter.PostRequestMessage(action, GetDropTargetForSender(sender), GetFileList(e));
        }

        /// <summary>
        /// Written by the adapter when a reply arrives and by ClearItems; read by the drag
        /// handlers.
        /// </summary>
        public SiEDragDropEffect DragDropEffect
        {
            get { return _dragDropEffect; }
            set { _dragDropEffect = value; }
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Maps each value to the WPF flag of the same name. Any other value throws
        /// NotSupportedException out of the running drag handler.
        /// </summary>
        private DragDropEffects TranslateDragDropEffect(SiEDragDropEffect effect)
        {
            switch (effect)
            {
                case SiEDragDropEffect.All:
                    return DragDropEffects.All;
                case SiEDragDropEffect.Copy:
                    return DragDropEffects.Copy;
                case SiEDragDropEffect.Link:
                    return DragDropEffects.Link;
                case SiEDragDropEffect.Move:
                    return DragDropEffects.Move;
                case SiEDragDropEffect.None:
                    return DragDropEffects.None;
                case SiEDragDropEffect.Scroll:
                    return DragDropEffects.Scroll;
                default:
                    throw new NotSupportedException();
            }
        }
        #endregion
    }
}
