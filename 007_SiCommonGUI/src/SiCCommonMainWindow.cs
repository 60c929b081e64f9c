/*
 * Abstract WPF main window whose derived product windows supply the API through the abstract
 * members. Its constructor sets up the common managers, shortcuts, command bindings,
 * message-handler subscriptions and the Lua bridge. Template parts such as the 3D scene and the
 * layer panels are found lazily by cached accessor properties. The GUI starts once the template is
 * applied and the scene reports its initialisation. Lock requests arrive through the UiLock
 * dependency property, whose change callback handles an override mode and then locks or unlocks
 * content, cursor, keyboard and side panels while tracking the requesting thread IDs. A
 * window-procedure hook routes close, maximize, device, raw-input, touch and workflow messages;
 * static Lua functions reach the live window through _this, and closing runs as a guarded
 * two-stage shutdown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Automation;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Win32;
using PInvoke;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Commands;
using SiCommonGUI.Commands.UI;
using SiCommonGUI.Commands.WorkflowMessage;
using SiCommonGUI.Commands.WorkflowMessage.Level2;
using SiCommonGUI.Commands.WorkflowMessage.Level3;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Consts;
using SiCommonGUI.Controls;
using SiCommonGUI.Controls.Bagel;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Controls.BackgroundExtensions;
using SiCommonGUI.Diagnostics;
using SiCommonGUI.Events;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.Managers.SystemInformation;
using SiCommonGUI.Media;
using SiCommonGUI.MessageHandler;
using SiCommonGUI.ViewModel.SidePanel;
using SiCommonGUI.Views.SidePanel;
using SiCommonGUI.Windows;
using FenraNo;
using FenraNo.CustomControls;
using FenraNo.Diagnostics;
using FenraNo.DragDrop;
using FenraNo.Helpers;
using FenraNo.Interop;
using FenraNo.Manager;
using FenraNo.Touch;
using SiEffects.Behavior;
using WPFLocalizeExtension.Extensions;
using Point = System.Windows.Point;
using ThreadingTimer = System.Threading.Timer;
using WorkflowSubsystemMap = SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFLevel1States;
using WorkflowMessageMacros = SiCommonGUI.Commands.WorkflowMessage;
using Win32Helper = FenraNo.Helpers.SiCWin32Helper;
using SiCommonGUI.Events.Lua;
using FenraNo.Behaviors;
using ElteLix.ViewModel.SidePanel;

namespace SiCommonGUI
{
    /// <summary>
    ///    main-window of all application
    /// </summary>
    [SiCLuaAutoRegister("cadcam")]
    public abstract partial class SiCCommonMainWindow : Window, SiICommonMainWindowApi, SiIDragDropWindow
    {
        #region Lua Interface Definition
        //static Property for external usage in LUA
        private static int mouseoverTest = 0;
        /// <summary>
        /// Last element reported under the pointer, shared by the mouse-over test and the
        /// right-click image path tooltip, so each acts only when the hit element differs from the
        /// one either of them saw last. The mouseoverTest counter above uses 0 for no handler
        /// registered yet, 2 for testing active and 1 for registered but inactive.
        /// </summary>
        private static DependencyObject mouseoverElement = null;

        /// <summary>
        /// Thread IDs of lock requests that are currently locked. AddThreadId keeps each ID once,
        /// and RemoveThreadId drops it when the matching unlock arrives, including unlocks received
        /// while the unlock override is active.
        /// </summary>
        private List<uint> _lastThreadIds;
        //***********************************
        //*      LUAINTERFACEDEFINITION     *
        //***********************************
        protected static SiCCommonMainWindow _this;

        /// <summary>
        /// Executed handler for the command bindings created by the AddShortcutScript Lua function.
        /// _isLuaRun is true while the script runs, which lets the memory limit handler suppress
        /// its message box during script execution.
        /// </summary>
        private void OnLuaCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The type is compared exactly, so commands of a type derived from SiCLuaCommand are
            // not run by this handler.
            if (e.Command.GetType() == typeof(SiCLuaCommand))
            {
                _isLuaRun = true;
                (e.Command as SiCLuaCommand).RunScript();
                _isLuaRun = false;
            }
        }

        /// <summary>
        /// Defaults to false, so only a command of exactly the SiCLuaCommand type can be enabled
        /// here, and then only by following its Enabled flag.
        /// </summary>
        private void OnLuaCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            if (e.Command.GetType() == typeof(SiCLuaCommand))
            {
                e.CanExecute = (e.Command as SiCLuaCommand).Enabled;
            }
        }

        /// <summary>
        /// Moves the option drawer to the state chosen by the optional argument. No argument or nil
        /// gives OUT, true gives IN and false gives OUT. The strings in, mid and out are matched
        /// after ToLower, so "Mid" also works. An unknown string raises a Lua exception, while an
        /// argument of any other type, such as a number, silently keeps the default OUT.
        /// </summary>
        [SiCLuaFunction("gui.OpenLuaConsole", "Open Lua Console\nUsage: openluaconsole([\"in\"|\"mid\"|\"out\"|true|false])")]
        public static void LuaFunction_OpenLuaConsole(object sender, SiCAPILuaEventArgs args)
        {
            if (_this == null)
            {
                throw new SiCLuaException("MainWindow not initialized.");
            }

            int argc = args.Parameters.Count;

            if (argc > 1)
            {
                throw new SiCLuaException("Wrong numbers of arguments (0 or 1).");
            }

            object param = argc == 0 ? null : args.Parameters[0];
            SiCCrystalOptionDrawerControl.EDrawerStates mode = SiCCrystalOptionDrawerControl.EDrawerStates.eDS_OUT;

            if (param != null)
            {
                if (param is bool)
                {
                    mode = (bool)param ? SiCCrystalOptionDrawerControl.EDrawerStates.eDS_IN : SiCCrystalOptionDrawerControl.EDrawerStates.eDS_OUT;
                }
                else if (param is string)
                {
                    // Example: "IN" is lowered to "in" and selects eDS_IN, while "half" reaches
                    // the default branch and throws.
                    switch (((string)param).ToLower())
                    {
                        case "in":
                            mode = SiCCrystalOptionDrawerControl.EDrawerStates.eDS_IN;
                            break;
                        case "out":
                            mode = SiCCrystalOptionDrawerControl.EDrawerStates.eDS_OUT;
                            break;
                        case "mid":
                            mode = SiCCrystalOptionDrawerControl.EDrawerStates.eDS_MID;
                            break;
                        default:
                            throw new SiCLuaException($"Option {param} is unknown");
                    };
                }
            }

            // CrystalOptionDrawerInstance yields null while the drawer container holds no
            // SiCCrystalOptionDrawerControl, so the call depends on that content being present.
            _this.CrystalOptionDrawerInstance.SwitchDrawerState(mode);
        }

        /// <summary>
        /// Binds a Lua script or script file to a keyboard gesture on the main window. All four
        /// arguments are cast directly, so a wrong type raises an InvalidCastException rather than
        /// a Lua exception. The gesture text is parsed by WPF's KeyGestureValueSerializer, for
        /// example "Ctrl+Shift+F5".
        /// </summary>
        [SiCLuaFunction("console.AddShortcutScript", "Add keyboard shortcut\nUsage: addshortcutscript(name, script, isfile[true|false], gesture)")]
        public static void LuaFunction_AddShortcutScript(object sender, SiCAPILuaEventArgs args)
        {
            if (_this == null)
            {
                throw new SiCLuaException("MainWindow not initialized.");
            }

            int argc = args.Parameters.Count;

            if (argc != 4)
            {
                throw new SiCLuaException("Wrong numbers of arguments (4 expected).");
            }

            object p1 = args.Parameters[0];
            object p2 = args.Parameters[1];
            object p3 = args.Parameters[2];
            object p4 = args.Parameters[3];

            string name = (string)p1;
            string script = (string)p2;
            bool isfile = (bool)p3;
            string gesture = (string)p4;


            //Create command
            SiCLuaCommand luaCmd = new SiCLuaCommand(script, isfile, name, name, _this.GetType(), true, false);

            //Bind command completely
            _this.CommandBindings.Add(new CommandBinding(luaCmd, _this.OnLuaCommandExecuted, _this.OnLuaCommandCanExecute));

            //Parse serializer for keygestures
            KeyGestureValueSerializer kgvs = new KeyGestureValueSerializer();
            // The command binding has already been added to CommandBindings before this parse.
            // ConvertFromString throws for text that is not a valid key gesture, and in that case
            // no key binding is changed but the command binding stays registered.
            KeyBinding kb = new KeyBinding(luaCmd, (KeyGesture)kgvs.ConvertFromString(gesture, null));

            //check for override
            bool newcmd = true;
            // Replaces every existing KeyGesture binding with the same key and modifiers by the
            // new one instead of adding a duplicate. For example, a second call with "Ctrl+F5"
            // overwrites the first, while "Ctrl+Shift+F5" is added alongside it. The binding is
            // appended only when nothing matched.
            for (int i = 0; i < _this.InputBindings.Count; ++i)
            {
                InputBinding iptb = _this.InputBindings[i];
                if ((iptb.Gesture.GetType() == typeof(KeyGesture)) && (kb.Gesture.GetType() == typeof(KeyGesture)) )
                {
                    KeyGesture kgs = (KeyGesture)kb.Gesture;
                    KeyGesture kge = (KeyGesture)iptb.Gesture;
                    if ((kgs.Key == kge.Key) && (kgs.Modifiers == kge.Modifiers))
                    {
                        _this.InputBindings[i] = kb;
                        newcmd = false;
                    }
                }
            }
            if (newcmd)
            {
                _this.InputBindings.Add(kb);
            }
        }

        /// <summary>
        /// Saves an image of the whole window content. Only a string first argument has an effect;
        /// any other value returns without error. The format defaults to png, and only the exact
        /// string "jpg" selects JPEG, so "JPG" or "jpeg" still produce PNG data under the given
        /// file name.
        /// </summary>
        [SiCLuaFunction("gui.Screenshot", "Makes a screeshot of the application\nUsage: Screenshot( filename, [\"jpg\"|\"png\"])")]
        public static void LuaFunction_Screenshot(object sender, SiCAPILuaEventArgs args)
        {
            if (_this == null)
            {
                throw new SiCLuaException("MainWindow not initialized.");
            }

            int argc = args.Parameters.Count;

            if (argc < 1 || argc > 2)
            {
                throw new SiCLuaException("Wrong numbers of arguments (1 or 2).");
            }

            object filename = args.Parameters[0];
            object format = (argc < 2) ? null : args.Parameters[1];

            if (filename != null && filename is string)
            {
                string fname = (string)filename;
                string frmt = "png";
                if (format != null && format is string)
                {
                    frmt = (string)format;
                }

                // The first visual child of a window is the root of its template, so the bitmap
                // covers the client content without the non-client frame.
                DependencyObject child = VisualTreeHelper.GetChild(_this, 0);
                if (child != null && child.GetType().IsSubclassOf(typeof(FrameworkElement)))
                {
                    var target = (child as FrameworkElement);
                    // Renders at 96 DPI with the actual size truncated to whole device-independent
                    // pixels, so 1280.6 x 720.4 becomes 1280 x 720. On a scaled display the image
                    // therefore has the logical size, not the physical size.
                    var renderBitmap = new RenderTargetBitmap(
                        (int)target.ActualWidth, (int)target.ActualHeight,
                        96, 96, PixelFormats.Pbgra32);
                    renderBitmap.Render(target);
                    BitmapEncoder encoder;
                    if (frmt == "jpg")
                    {
                        encoder = new JpegBitmapEncoder();
                    }
                    else
                    {
                        encoder = new PngBitmapEncoder();
                    }
                    encoder.Frames.Add(BitmapFrame.Create(renderBitmap));

                    // Create directory:
                    var sDir = System.IO.Path.GetDirectoryName(fname);
                    // GetDirectoryName returns an empty string for a bare file name such as
                    // "shot.png", which is then written relative to the current directory without
                    // creating folders. CreateDirectory does nothing when the folder already
                    // exists.
                    if (sDir != "")
                    {
                        System.IO.Directory.CreateDirectory(sDir);
                    }

                    // FileMode.Create overwrites an existing file of the same name.
                    var stream = new System.IO.FileStream(fname, System.IO.FileMode.Create);
                    encoder.Save(stream);
                    stream.Close();
                }
            }
        }
        
        /// <summary>
        /// Takes a screenshot of the window hosting the side panel whose SelectionTarget text
        /// matches the first argument, ignoring case. The first argument must contain "eST_" in its
        /// string form, otherwise the call does nothing. The file name is the second argument and
        /// the optional format the third, with the same png/jpg rule as gui.Screenshot.
        /// </summary>
        [SiCLuaFunction("gui.SidePanelScreenshot", "Generates a screenshot of the SidePanel that matches the given SelectionlistTarget.\nUsage: Screenshot( SelectionlistTarget filename, [\"jpg\"|\"png\"])")]
        public static void LuaFunction_SidePanelScreenshot(object sender, SiCAPILuaEventArgs args)
        {
            if (_this == null)
            {
                throw new SiCLuaException("MainWindow not initialized.");
            }

            int argc = args.Parameters.Count;

            if (argc < 2 || argc > 3)
            {
                throw new SiCLuaException("Wrong number of arguments (2 or 3).");
            }

            object filename = args.Parameters[1];
            object format = (argc < 3) ? null : args.Parameters[2];

            // A nil file name or a target text without "eST_" returns silently, and so does a
            // non-string file name below.
            if (filename != null && args.Parameters[0].ToString().Contains("eST_"))
            {
                string targetPanel = args.Parameters[0].ToString(); //inputchecks are below
                
                if (filename is string)
                {
                    string sFilePath = (string)filename;
                    string sFormat = "png";

                    if (format != null && format is string)
                    {
                        sFormat = (string)format;
                    }

                    // Looks up the panel's view model among the visible group buttons only to
                    // learn whether it must be opened first. When no view model matches, the
                    // search below still runs and reports the missing panel through its exception.
                    var sidePanelViewModel = SiCSidePanelManager.Instance.VisibleSidePanelsGroupButtonsView
                        .OfType<SiCSidePanelViewModel>()
                        .Where(vm => vm.SelectionTarget.ToString().Equals(targetPanel, StringComparison.OrdinalIgnoreCase))
                        .FirstOrDefault();

                    // A closed panel is opened, and the search is deferred to Background priority,
                    // which runs after the layout pass that the opening triggers. Any exception
                    // from the deferred search is raised inside that dispatcher callback, not
                    // returned to the Lua caller.
                    if (sidePanelViewModel != null && sidePanelViewModel.IsOpen == false)
                    {
                        // Only needed in Fluent. Panels not visible in the dashboard need to be "opened" because they are not visible yet
                        sidePanelViewModel.OpenCloseCommand.Execute(null);

                        // We want to wait until the layout update process has been executed by UIThread
                        // After the process has completed, the visible state of the sidepanels is determined
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            FindSidePanelAndCreateScreenshot(targetPanel, sFilePath, sFormat);
                        }), DispatcherPriority.Background);
                    }
                    else
                    {
                        FindSidePanelAndCreateScreenshot(targetPanel, sFilePath, sFormat);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the panel element first as a floating window bound to the panel's view model,
        /// then in the docked list. For docked panels it walks the ItemsControl inside the view
        /// named "sidePanels", checks the children of each item container, and stops at the first
        /// FrameworkElement whose DataContext is a matching SiCSidePanelViewModel. The screenshot
        /// covers the whole window containing the element, not the panel alone; no match throws a
        /// Lua exception.
        /// </summary>
        private static void FindSidePanelAndCreateScreenshot(string targetPanel, string sFilePath, string sFormat)
        {
            FrameworkElement sidePanel;

            sidePanel = FindFloatingSidePanel(targetPanel);

            if (sidePanel == null)
            {
                var sidepanelSelectionView = SiCVisualTreeTools.FindChild<SiCSidePanelSelectionView>(_this, "sidePanels");
                ItemsControl sidePanelPresenter;
                if (sidepanelSelectionView != null)
                {
                    // Now we have to search for the SidePanel the user wants to have a screenshot from
                    sidePanelPresenter = SiCVisualTreeTools.FindChild(sidepanelSelectionView, typeof(ItemsControl)) as ItemsControl;

                    if (sidePanelPresenter != null && sidePanelPresenter.HasItems)
                    {
                        foreach (var item in sidePanelPresenter.Items)
                        {
                            // ContainerFromItem returns null for an item whose container has not
                            // been generated yet.
                            DependencyObject container = sidePanelPresenter.ItemContainerGenerator.ContainerFromItem(item);
                            IEnumerable<DependencyObject> children = SiCVisualTreeTools.GetChildren(container);
                            foreach (DependencyObject child in children)
                            {
                                FrameworkElement frameworkElement = child as FrameworkElement;
                                if (frameworkElement != null)
                                {
                                    var sidePanelViewModel = frameworkElement.DataContext as SiCSidePanelViewModel;
                                    if (sidePanelViewModel != null)
                                    {
                                        if (sidePanelViewModel.SelectionTarget.ToString().Equals(targetPanel, StringComparison.OrdinalIgnoreCase))
                                        {
                                            sidePanel = frameworkElement;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (sidePanel != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            if (sidePanel != null)
            {
                // For a floating panel GetWindow yields the floating window itself; for a docked
                // one it yields the window hosting the list. If it yields null, CreateScreenshot
                // raises ArgumentNullException.
                var window = Window.GetWindow(sidePanel);
                CreateScreenshot(window, sFilePath, sFormat);
            }
            else
            {
                throw new SiCLuaException(string.Format("No active SidePanel with SelectionListTarget {0}.", targetPanel));
            }
        }

        /// <summary>
        /// Shared renderer for the side panel screenshot. It checks both arguments, renders the
        /// element at 96 DPI into a Pbgra32 bitmap, and encodes JPEG for exactly "jpg" and PNG
        /// otherwise. It creates the target folder when the path contains one and overwrites an
        /// existing file.
        /// </summary>
        static void CreateScreenshot(FrameworkElement elementToRender, string sFilePath, string sFormat)
        {
            if (elementToRender == null)
            {
                throw new ArgumentNullException("elementToRender");
            }
            if (String.IsNullOrWhiteSpace(sFilePath))
            {
                throw new ArgumentNullException("sFilePath");
            }

            var renderBitmap = new RenderTargetBitmap(
                (int)elementToRender.ActualWidth, (int)elementToRender.ActualHeight,
                96, 96, PixelFormats.Pbgra32);
            renderBitmap.Render(elementToRender);
            BitmapEncoder encoder;
            if (sFormat == "jpg")
            {
                encoder = new JpegBitmapEncoder();
            }
            else
            {
                encoder = new PngBitmapEncoder();
            }
            encoder.Frames.Add(BitmapFrame.Create(renderBitmap));

            // Create directory:
            var sDir = System.IO.Path.GetDirectoryName(sFilePath);
            if (sDir != "")
            {
                System.IO.Directory.CreateDirectory(sDir);
            }

            var stream = new System.IO.FileStream(sFilePath, System.IO.FileMode.Create);
            encoder.Save(stream);
            stream.Close();
        }

        /// <summary>
        /// Scans all open application windows for the first SiCFloatingWindow whose DataContext is
        /// a side panel view model with a matching SelectionTarget, compared case-insensitively.
        /// Returns null when none matches.
        /// </summary>
        private static FrameworkElement FindFloatingSidePanel(string selectionTarget)
        {
            FrameworkElement fe = null;
            foreach (Window win in Application.Current.Windows)
            {
                SiCFloatingWindow floatWin = win as SiCFloatingWindow;
                if (floatWin != null && floatWin.DataContext != null)
                {
                    var sidePanelViewModel = floatWin.DataContext as SiCSidePanelViewModel;
                    if (sidePanelViewModel != null)
                    {
                        if (sidePanelViewModel.SelectionTarget.ToString().Equals(selectionTarget, StringComparison.OrdinalIgnoreCase))
                        {
                            fe = floatWin;
                            break;
                        }
                    }
                }
            }
            
            return fe;
        }

        /// <summary>
        /// Runs the Save tab command with the main window as its target, so the same command
        /// bindings as a user action decide whether and how it executes.
        /// </summary>
        [SiCLuaFunction("gui.SaveCase", "Export a case\nUsage: savecase()")]
        public static void LuaFunction_SaveCase(object sender, SiCAPILuaEventArgs args)
        {
            if (_this == null)
            {
                throw new SiCLuaException("MainWindow not initialized.");
            }

            WorkflowMessageMacros.Level1.SiCWFM1Tabs.Save.Execute(null, _this);
        }

        /// <summary>
        /// Runs the ImportCase administration command with the main window as its target, going
        /// through the window's command bindings like a menu click.
        /// </summary>
        [SiCLuaFunction("gui.ImportCase", "Import a case\nUsage: importcase()")]
        public static void LuaFunction_ImportCase(object sender, SiCAPILuaEventArgs args)
        {
            if (_this == null)
            {
                throw new SiCLuaException("MainWindow not initialized.");
            }

            WorkflowMessageMacros.Level2.SiCWFM2Administration.ImportCase.Execute(null, _this);
        }

        /// <summary>
        /// Switches the mouse-over test. A WPF class handler cannot be unregistered, so the
        /// MouseMove handler for every UIElement is registered only on the first activation, while
        /// the counter is still 0. Turning the test off keeps the handler but sets the counter to
        /// 1; turning it on again sets 2 without registering twice.
        /// </summary>
        [SiCLuaFunction("gui.debug.SetMouseoverTest", "Schaltet Mouse-Over Test ein oder aus")]
        public static void LuaFunction_SetMouseoverTest(object sender, SiCAPILuaEventArgs args)
        {
            int argc = args.Parameters.Count;

            if (argc != 1)
            {
                throw new SiCLuaException("Wrong numbers of arguments (1 Boolean expected).");
            }

            object p1 = args.Parameters[0];
            if (!(p1 is Boolean))
            {
                throw new SiCLuaException("Wrong type of argument (Boolean expected).");
            }

            var param = (Boolean)p1;

            if (param)
            {
                if (mouseoverTest == 0)
                {
                    EventManager.RegisterClassHandler(typeof(UIElement), MouseMoveEvent, new MouseEventHandler(static_MouseMove));
                }
                mouseoverTest = 2;
            }
            else
            {
                // A counter of 1 still records that the handler exists; 0 stays 0 when the test
                // was never enabled.
                mouseoverTest = mouseoverTest > 0 ? 1 : 0;
            }
        }

        /// <summary>
        /// Class-level MouseMove handler. While the test is active, it hit-tests under the pointer
        /// relative to the sender and, when the visual hit has changed, composes a text of the
        /// element's type, name and templated parent; the endless loop is left after the first
        /// element in every case. While the test is off, it forgets the last element, so the next
        /// activation treats the first element as new.
        /// </summary>
        private static void static_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseoverTest == 2)
            {
                // The class handler runs for each UIElement the event passes on its route, so this
                // hit test repeats per element. The comparison with mouseoverElement limits the
                // work to the first change.
                var pt = e.GetPosition(sender as IInputElement);
                var ht = VisualTreeHelper.HitTest(sender as Visual, pt);
                DependencyObject dep = ht == null ? null : ht.VisualHit;
                if (mouseoverElement != dep)
                {
                    mouseoverElement = dep;
                    for (; ; )
                    {
                        if (dep == null)
                        {
                            break;
                        }
                        else
                        {
                            string s = "[" + dep.GetType().FullName + "]";
                            FrameworkElement fe = dep as FrameworkElement;
                            if (fe != null)
                            {
                                if (!string.IsNullOrEmpty(fe.Name))
                                {
                                    s += "\"" + fe.Name + "\"";
                                }
                                DependencyObject tep = fe.TemplatedParent;
                                if (tep != null)
                                {
                                    s += "\t-> [" + tep.GetType().FullName + "]";
                                    fe = tep as FrameworkElement;
                                    if (fe != null && !string.IsNullOrEmpty(fe.Name))
                                    {
                                        s += "\"" + fe.Name + "\"";
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                mouseoverElement = null;
            }
        }

        /// <summary>
        /// Clears the Effect of the resolved control and, when the optional second argument is
        /// true, of every UIElement below it in the visual tree. GetControlAndRecursive accepts a
        /// control, a name searched in the main window, or nil for the main window itself.
        /// </summary>
        [SiCLuaFunction("gui.perf.RemoveEffects", "Löscht Effekte am Fenster oder Zweig")]
        public static void LuaRemoveEffects(object sender, SiCAPILuaEventArgs args)
        {
            UIElement ctrl;
            bool recursive;
            GetControlAndRecursive(args, out ctrl, out recursive, "cadcam.gui.perf.RemoveEffects");

            ctrl.Effect = null;

            if (recursive)
            {
                foreach (DependencyObject dep in SiCVisualTreeTools.GetChildrenRecursive(ctrl))
                {
                    if (dep is UIElement)
                    {
                        (dep as UIElement).Effect = null;
                    }
                }
            }
        }

        /// <summary>
        /// Sets a local Opacity of 1.0 on the control and, when requested, on every UIElement
        /// descendant.
        /// </summary>
        [SiCLuaFunction("gui.perf.SetOpacityTo1", "Setzt Opacity am Fenster oder Zweig auf 1.0 (100 %)")]
        public static void LuaSetOpacityTo1(object sender, SiCAPILuaEventArgs args)
        {
            UIElement ctrl;
            bool recursive;
            GetControlAndRecursive(args, out ctrl, out recursive, "cadcam.gui.perf.SetOpacityTo1");

            ctrl.Opacity = 1.0;

            if (recursive)
            {
                foreach (DependencyObject dep in SiCVisualTreeTools.GetChildrenRecursive(ctrl))
                {
                    if (dep is UIElement)
                    {
                        (dep as UIElement).Opacity = 1.0;
                    }
                }
            }
        }

        /// <summary>
        /// Removes VisualBrush instances from OpacityMask and from a property named Background.
        /// Background is found by name through SiCWpfTools.GetProperty because UIElement has no
        /// such property, so elements without it are skipped. Brushes of any other type are left
        /// untouched, and the recursive pass applies the same checks to each descendant UIElement.
        /// </summary>
        [SiCLuaFunction("gui.perf.RemoveVisualBrush", "Entfernt Visual-Brushes am Background und OpacityMask - Property")]
        public static void LuaRemoveVisualBrush(object sender, SiCAPILuaEventArgs args)
        {
            UIElement ctrl;
            bool recursive;
            GetControlAndRecursive(args, out ctrl, out recursive, "cadcam.gui.perf.RemoveVisualBrush");

            if (ctrl.OpacityMask is VisualBrush)
            {
                ctrl.OpacityMask = null;
            }

            DependencyProperty bgProp = SiCWpfTools.GetProperty(ctrl, "Background");
            if (bgProp != null)
            {
                if (ctrl.GetValue(bgProp) is VisualBrush)
                {
                    // SetValue with null stores a local null value on the property.
                    ctrl.SetValue(bgProp, null);
                }
            }

            if (recursive)
            {
                foreach (DependencyObject dep in SiCVisualTreeTools.GetChildrenRecursive(ctrl))
                {
                    UIElement uie = dep as UIElement;
                    if (uie != null)
                    {
                        if (uie.OpacityMask is VisualBrush)
                        {
                            uie.OpacityMask = null;
                        }

                        bgProp = SiCWpfTools.GetProperty(uie, "Background");
                        if (bgProp != null)
                        {
                            if (uie.GetValue(bgProp) is VisualBrush)
                            {
                                uie.SetValue(bgProp, null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets or clears a BitmapCache on the control. An int or double scale above zero becomes
        /// the cache's RenderAtScale, while zero or a negative number removes the cache mode. For
        /// example, 0.5 caches the element at half resolution and 0 sets CacheMode to null. A
        /// missing argument, or a scale of another type, raises the usage message.
        /// </summary>
        [SiCLuaFunction("gui.perf.SetBitmapCache", "Setzt BitmapCache - Property. Usage: SetBitmapCache( ctrl, scale ) -> 0 = null")]
        public static void LuaSetBitmapCache(object sender, SiCAPILuaEventArgs args)
        {
            if (args.Parameters.Count < 2)
            {
                throw new SiCLuaException(string.Format("usage: cadcam.gui.perf.SetBitmapCache( control , scale )"));
            }

            // A nil control argument resolves to the main window, because GetUIElement returns its
            // base element for null.
            UIElement ctrl = GetControl(args);
            if (ctrl == null)
            {
                throw new SiCLuaException(string.Format("usage: cadcam.gui.perf.SetBitmapCache( control , scale )"));
            }

            double scale;
            Object par1 = args.Parameters[1];
            if (par1 is Double)
            {
                scale = (Double)par1;
            }
            else if (par1 is int)
            {
                scale = (int)par1;
            }
            else
            {
                throw new SiCLuaException(string.Format("usage: cadcam.gui.perf.SetBitmapCache( control , scale )"));
            }

            if (scale <= 0)
            {
                ctrl.CacheMode = null;
            }
            else
            {
                ctrl.CacheMode = new BitmapCache(scale);
            }
        }

        /// <summary>
        /// Same argument handling as SetBitmapCache, but the cache goes to the SiCDynamicCache
        /// attached setter instead of the element's CacheMode. A null cache is passed for a scale
        /// of zero or below.
        /// </summary>
        [SiCLuaFunction("gui.perf.SetDynamicCache", "Setzt BitmapCache - Property. Usage: SetDynamicCache( ctrl, scale ) -> 0 = null")]
        public static void LuaSetDynamicCache(object sender, SiCAPILuaEventArgs args)
        {
            if (args.Parameters.Count < 2)
            {
                throw new SiCLuaException(string.Format("usage: cadcam.gui.perf.SetDynamicCache( control , scale )"));
            }

            UIElement ctrl = GetControl(args);
            if (ctrl == null)
            {
                throw new SiCLuaException(string.Format("usage: cadcam.gui.perf.SetDynamicCache( control , scale )"));
            }

            double scale;
            Object par1 = args.Parameters[1];
            if (par1 is Double)
            {
                scale = (Double)par1;
            }
            else if (par1 is int)
            {
                scale = (int)par1;
            }
            else
            {
                throw new SiCLuaException(string.Format("usage: cadcam.gui.perf.SetDynamicCache( control , scale )"));
            }

            if (scale <= 0)
            {
                BitmapCache cache_mode = null;
                SiCDynamicCache.SetCacheMode(ctrl, cache_mode);
            }
            else
            {
                BitmapCache cache_mode = new BitmapCache(scale);
                SiCDynamicCache.SetCacheMode(ctrl, cache_mode);
            }
        }

        /// <summary>
        /// Queries and optionally sets the global dynamic caching flag. The current value is added
        /// to the results before a new flag is applied, so the call returns the previous state.
        /// Without an argument it only returns the state.
        /// </summary>
        [SiCLuaFunction("gui.perf.UseDynamicCache", "Setzt ein Flag um anzuzeigen das dynamisches BitmapCaching benutzt wird. Default ist True. Usage: UseDynamicCache( [flag] )")]
        public static void LuaUseDynamicCache(object sender, SiCAPILuaEventArgs args)
        {
            int argc = args.Parameters.Count;

            if (argc > 1)
            {
                throw new SiCLuaException(string.Format("usage: cadcam.gui.perf.UseDynamicCache( [flag] )"));
            }

            bool? flag = null;

            if (argc == 1)
            {
                Object par = args.Parameters[0];

                if (!(par is Boolean))
                {
                    throw new SiCLuaException(string.Format("usage: cadcam.gui.perf.UseDynamicCache( [flag] )"));
                }

                flag = (bool)par;
            }

            args.Results.Add(SiCDynamicCache.UseDynamicCache);

            if (flag != null)
            {
                SiCDynamicCache.UseDynamicCache = (bool)flag;
            }
        }

        /// <summary>
        /// Clears the Clip geometry of the control and, when requested, of every UIElement
        /// descendant.
        /// </summary>
        [SiCLuaFunction("gui.perf.RemoveClipRegions", "Entfernt Clipping-Regions (Geometry)")]
        public static void LuaRemoveClipRegions(object sender, SiCAPILuaEventArgs args)
        {
            UIElement uie;
            bool recursive;
            GetControlAndRecursive(args, out uie, out recursive, "cadcam.gui.perf.RemoveClipRegions");

            uie.Clip = null;

            if (recursive)
            {
                foreach (DependencyObject visual in SiCVisualTreeTools.GetChildrenRecursive(uie))
                {
                    UIElement child = visual as UIElement;
                    if (child != null)
                    {
                        child.Clip = null;
                    }
                }
            }
        }

        /// <summary>
        /// Sets ClipToBounds to false on the control and, when requested, on every UIElement
        /// descendant.
        /// </summary>
        [SiCLuaFunction("gui.perf.RemoveClipToBounds", "Entfernt Clip To Bounds")]
        public static void LuaRemoveClipToBounds(object sender, SiCAPILuaEventArgs args)
        {
            UIElement uie;
            bool recursive;
            GetControlAndRecursive(args, out uie, out recursive, "cadcam.gui.perf.RemoveClipToBounds");

            uie.ClipToBounds = false;

            if (recursive)
            {
                foreach (DependencyObject visual in SiCVisualTreeTools.GetChildrenRecursive(uie))
                {
                    UIElement child = visual as UIElement;
                    if (child != null)
                    {
                        child.ClipToBounds = false;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the control from the first argument, then calls VisualStateManager.GoToState
        /// with transitions once for every further non-nil argument, in order; nil arguments are
        /// skipped. The cast gives null for a UIElement that is not a FrameworkElement.
        /// </summary>
        [SiCLuaFunction("gui.SetVisualState", "Setzt den Visual State für ein GUI-Element")]
        public static void LuaSetVisualState(object sender, SiCAPILuaEventArgs args)
        {
            int argc = args.Parameters.Count;

            if (argc < 2)
            {
                throw new SiCLuaException("usage: cadcam.gui.SetVisualState( control, stateName [, ...] )");
            }

            int param = 0;
            object par = args.Parameters[param++];

            var ctrl = GetUIElement(Application.Current.MainWindow, par) as FrameworkElement;

            for (; param < argc; param++)
            {
                par = args.Parameters[param];
                
                if (par != null)
                {
                    string visualState = par.ToString();
                    // GoToState returns false when no matching state is found. The result is only
                    // logged, and only with development logging on, so a wrong state name
                    // otherwise passes without notice.
                    bool result = VisualStateManager.GoToState(ctrl, visualState, true);

                    if (SiCLogger.IsDevelopmentLoggingEnabled)
                        SiCDebugHelper.DebugWithSource(new SiCCallSiteInfo(), "cadcam.gui.SetVisualState", "VisualState \'{0}\' is {1}", visualState, result ? "set" : "not set");
                }
            }
        }

        /// <summary>
        /// Resolves a Lua argument to an element. A UIElement is returned as it is, null stands for
        /// the base element, and a string is searched as a named descendant of the base element.
        /// Any other type throws the "Cannot result" error, as does a name that is not found or
        /// that belongs to a non-UIElement.
        /// </summary>
        private static UIElement GetUIElement(FrameworkElement baseElement, object par)
        {
            UIElement uie = par as UIElement;
            if (uie == null)
            {
                if (par == null)
                {
                    return baseElement;
                }
                else if (par is String)
                {
                    DependencyObject temp = SiCVisualTreeTools.FindChild(baseElement, (String)par);
                    if (temp == null)
                    {
                        throw new SiCLuaException(string.Format("Cannot find '{0}'.", par));
                    }
                    uie = temp as UIElement;
                    if (uie == null)
                    {
                        throw new SiCLuaException(string.Format("'{0}' is not a UIElement ({1})", par, temp.GetType().FullName));
                    }
                }
                else
                {
                    throw new SiCLuaException(string.Format("Cannot result '{0}'.", par.GetType().FullName));
                }
            }
            return uie;
        }

        /// <summary>
        /// Shared argument parser of the gui.perf functions. It accepts exactly one or two
        /// arguments, resolves the first through GetUIElement, and reads the optional second as the
        /// recursion flag, which must be a Boolean. It returns the count of arguments consumed, 1
        /// or 2; funcName only goes into the usage text.
        /// </summary>
        private static int GetControlAndRecursive(SiCAPILuaEventArgs args, out UIElement ctrl, out bool recursive, string funcName)
        {
            int argc = args.Parameters.Count;

            if (argc != 1 && argc != 2)
            {
                throw new SiCLuaException(string.Format("usage: {0}( control [, bool-all] )", funcName));
            }

            int param = 0;
            object par = args.Parameters[param++];

            ctrl = GetUIElement(Application.Current.MainWindow, par);

            recursive = false;
            if (argc > param)
            {
                par = args.Parameters[param++];
                if (!(par is Boolean))
                {
                    throw new SiCLuaException("Wrong type of argument (Boolean expected).");
                }
                recursive = (bool)par;
            }

            return param;
        }

        /// <summary>
        /// Resolves the first argument as a control, or returns null when there is no argument; a
        /// nil first argument yields the main window.
        /// </summary>
        private static UIElement GetControl(SiCAPILuaEventArgs args)
        {
            int argc = args.Parameters.Count;

            if (argc < 1)
            {
                return null;
            }

            Object par = args.Parameters[0];

            UIElement ctrl = GetUIElement(Application.Current.MainWindow, par);

            return ctrl;
        }

        /// <summary>
        /// Takes no arguments and toggles the resource display through the ToggleRessource
        /// navigation command, but only when that command can execute.
        /// </summary>
        [SiCLuaFunction("gui.ShowImagePaths", "show mage paths on righclick as tooltip \nUsage: cadcam.gui.ShowImagePaths()")]
        public static void LuaFunction_ShowImagePaths(object sender, SiCAPILuaEventArgs args)
        {
            if (_this == null)
            {
                throw new SiCLuaException("MainWindow not initialized.");
            }

            int argc = args.Parameters.Count;
            if (argc > 0)
            {
                throw new SiCLuaException("Wrong numbers of arguments.");
            }

            if (SiCNavigation.ToggleRessource.CanExecute(null, null) == true)
            {
                SiCNavigation.ToggleRessource.Execute(null, null);
            }
        }
        
        #endregion

        #region private members

        /// <summary>
        /// Opacity value of SiCCommonMainWindow when Window ResizeMode is set to NoResize and MainWindow is maximized 
        /// </summary>
        public static double DeactivateOpacity = 0.9f;

        //! a dependency property indicating whether the lock progress is shown
        public static readonly DependencyProperty IsLockProgressShownProperty = DependencyProperty.Register("IsLockProgressShown", typeof(bool), typeof(SiCCommonMainWindow));
        /// <summary>
        /// UiLock carries the current lock request, and its change callback OnUiLockChanged is the
        /// entry point of all locking. WPF calls the callback only when the new value is not equal
        /// to the old one, so assigning an equal request again is ignored.
        /// </summary>
        private static readonly DependencyProperty UiLockProperty =
            DependencyProperty.Register("UiLock", typeof(SiSLockInterfaceData), typeof(SiCCommonMainWindow),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsParentArrange,
                                                                      OnUiLockChanged, null, false, UpdateSourceTrigger.PropertyChanged));

        //! a dependency property holding lock informations
        public static readonly DependencyProperty LockDescriptionProperty = DependencyProperty.Register("LockDescription", typeof(string), typeof(SiCCommonMainWindow), new FrameworkPropertyMetadata(string.Empty));

        //! defines if an workindicator for the scene is shown or not
        public static readonly DependencyProperty HasWorkIndicatorProperty = DependencyProperty.Register("HasWorkIndicator", typeof(bool), typeof(SiCCommonMainWindow), new FrameworkPropertyMetadata(false));

        //! a routed event indicating changes in the UiLock property
        public static readonly RoutedEvent UiLockChangedEvent = EventManager.RegisterRoutedEvent("UiLockChanged", RoutingStrategy.Bubble, typeof(UiLockChangedEventHandler), typeof(SiCCommonMainWindow));

        //! last captured touch position
        protected static Point _lastTouchPosition = new Point(-1, -1);

        private const int DebounceCloseButtonTime = 5000;
        private const double _tolerancePosSquared = 9;

        private SiCLuaGlueCollection _luaGlueCollection;

        //! Window state at last execution of window type change.
        protected WindowState _lastWindowState;

        //! holds the current in about requested version info
        private SiCAboutScreen _aboutScreen;

        //! flag indicating that a lua script is running
        private bool _isLuaRun;

        //! Is used to indicate if the wait cursor alternative was shown or not
        private bool _isWaitCursorAlternativeShown;

        /// <summary>
        /// True when the primary touch of the current gesture went down on something other than the
        /// scene image. It is set on each primary DOWN in OnTouchMessage and kept for the later
        /// messages of that gesture.
        /// </summary>
        private bool _isPrimaryTouchOnGUI;

        //! member to hold instance of SiCD3DISceneControl, read from template definition
        private SiCD3DISceneControl _mainScene;

        //! member to hold instance of SiCCrystalHeaderBar, read from template definition
        private SiCCrystalHeaderBar _headerBar;
        /// <summary>
        /// Cached Canvas named adornerLayer from the template; AdornerLayer throws on every read
        /// while it cannot be found.
        /// </summary>
        private Canvas _adornerLayer;

        //! member to hold instance of SiCCrystalOptionDrawerControl, read from template definition
        private SiCCrystalOptionDrawerControl _crystalOptionDrawer;

        //! Container that holds the instance of SiCCrystalOptionDrawerControl
        private ContentControl _crystalOptionDrawerContentControl;

        //! member to hold instance of the background layer panel control, read from template definition
        private Grid _backgroundLayer;

        //! member to hold instance of the main content layer panel control, read from template definition
        private Panel _mainContentLayer;

        //! member to hold instance of the lock content layer panel control, read from template definition
        private Grid _lockContentLayer;

        //! member that holds the instance of SiCBackgroundExtensionBottom read from the template definition
        private SiCBackgroundExtensionBottom _backgroundExtensionBottom = null;
        
        //! member to hold an instance to touch area fullsize frame element
        private FrameworkElement _lockActivationLayer;

        //! progressbar element on work loading
        private SiCLockLoopControl _lockLoopControl;

        //! Instance holding a Grid to hide Waitanimation
        private Grid _altWaitAnimationLayer;

        //! flag to indicate that during a lock request an override lock was activated
        private bool _overrideActive;
        
        //! holds the last lock request when override lock was activated
        private SiCUiLockChangedEventArgs _lastLockData;

        //! flag to indicate whether a lock request is active or not
        private bool _isLocked;
        
        //! culture that was active before switching to the resource display culture
        protected CultureInfo _previousCulture;

        //! flag so not always show close dialog
        private bool _isClose;

        //! true to kill the process after the shutdown has been dispatched
        private bool _shutDown;

        #endregion

        #region private methods

        /// <summary>
        /// Reports whether the given thread ID is among the active lock request IDs; the loop
        /// checks all entries even after a match.
        /// </summary>
        private bool HasSameThread(uint threadId)
        {
            bool bResult = false;
            foreach (uint i in _lastThreadIds)
            {
                if (i == threadId)
                {
                    bResult = true;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Removes every occurrence of the ID, iterating backwards so that RemoveAt does not shift
        /// entries still to be checked.
        /// </summary>
        private void RemoveThreadId(uint threadId)
        {
            for (int i = _lastThreadIds.Count - 1; i >= 0; i--)
            {
                uint t = _lastThreadIds[i];
                if (t == threadId)
                {
                    _lastThreadIds.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Adds an ID only once, so repeated lock requests from one thread need a single removal to
        /// clear it.
        /// </summary>
        private void AddThreadId(uint threadId)
        {
            if (!_lastThreadIds.Contains(threadId))
            {
                _lastThreadIds.Add(threadId);
            }
        }

        /// <summary>
        /// Turns a placeholder text recognised by SiSStringTemplates.IsIgnore into an empty string,
        /// so about-screen columns show nothing instead of the placeholder.
        /// </summary>
        private string RemoveIgnoreString(string text)
        {
            if (SiSStringTemplates.IsIgnore(text))
            {
                return string.Empty;
            }
            return text;
        }

        /// <summary>
        /// Switches to borderless maximized mode, which serves as fullscreen. It returns at once
        /// when the window is already borderless, so _lastWindowState keeps the state from before
        /// fullscreen; otherwise that state is stored for OnToggleFullscreen. A maximized window is
        /// first set to Normal, so the maximize that follows is applied with WindowStyle None
        /// already in place.
        /// </summary>
        private void SetWindowPositionFullscreen()
        {
            if (WindowStyle == WindowStyle.None)
            {
                return;
            }
            _lastWindowState = WindowState;
            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
            }
            WindowStyle = WindowStyle.None;
            WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Starts the product GUI once; StartGui is called only while IsGuiStarted is false. After
        /// success, it enables scene rendering and checks the startup conditions, closing the
        /// window if they fail. It then prints the Lua version, connects HID support to the window
        /// handle, starts memory monitoring and, when the requirements are met, interprets the
        /// command line.
        /// </summary>
        private void StartGUIInternal()
        {
            if (!IsGuiStarted())
            {
                if (StartGui())
                {
                    // start rendering of scene
                    MainSceneInstance.RenderingEnabled = true;

                    // start common screens
                    if (!CheckStartupConditions())
                    {
                        // close the main window and exit the application
                        Close();
                        return;
                    }

                    // print lua version on init
                    var print = new SiCAPIMessageLuaRun("print(\"Version: \".._VERSION)", false);
                    print.Send();

                    // Init HID support
                    System.IntPtr hwnd = new WindowInteropHelper(this).Handle;
                    // The handle is zero until the window's HWND exists, and in that case HID
                    // support is not connected here.
                    if (hwnd != System.IntPtr.Zero)
                    {
                        SiCAPIHIDDeviceManager.Instance.Connect(hwnd);
                    }

                    InitSystemInformationManager();

                    // handle command line options
                    if (IsAppRequirements() == true)
                    {
                        (Application.Current as SiCCommonApp).InterpreteCommandLine();
                    }
                }
                // The sound controller instance is read whenever this method finds the GUI not
                // started, whatever StartGui returned.
                SiCSoundController sc = SiCSoundController.Instance;    // nicht auskommentieren    
            }
        }

        //! method to start the GUI after setup of scene
        //! normally called by GUI-Manager
        private void StartGUIDispatched()
        {
            // Queues the start at DataBind priority on the current thread's dispatcher, so it runs
            // after the pending work. This is reached from both OnApplyTemplate and the scene's
            // InitializationDone event. StartGUIInternal checks IsGuiStarted again when it runs,
            // so a second queued start does not start twice, though SetInitialWindowPosition runs
            // on every queued call.
            if (MainSceneInstance != null)
            {
                if (!IsGuiStarted())
                {
                    Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                    {
                        StartGUIInternal();
                        SetInitialWindowPosition();
                    }), DispatcherPriority.DataBind);
                }
            }
        }

        //! helper method to cover the unlock process
        private void Unlock(bool restoreCursor)
        {
            // Reverses a lock. The content layers are re-enabled only when the main content is
            // currently not hit-testable, which is the marker OnUiLockChanged leaves when it takes
            // input away; the remaining steps run on every unlock. restoreCursor is false when the
            // lock request hid the wait cursor, the case in which no wait cursor override was set.
            _isLocked = false;

            if (!MainContentLayerInstance.IsHitTestVisible)
            {
                LockContentLayerInstance.Visibility = Visibility.Collapsed;
                MainContentLayerInstance.IsEnabled = true;
                MainContentLayerInstance.IsHitTestVisible = true;
                if (MainSceneInstance != null)
                {
                    MainSceneInstance.IsHitTestVisible = true;
                }
                else
                {
                    throw new ApplicationException(string.Format("{0}-Object instance MainScene not found !", nameof(SiCD3DISceneControl)));
                }
                
                SiCUITransformationManager.Instance.LockTransformation = false;
            }

            if (restoreCursor)
            {
                SiCCursorManager.RestoreOverrideCursor(false);
            }
            IsLockProgressShown = false;
            if (_lockLoopControl != null)
            {
                _lockLoopControl.Visibility = Visibility.Collapsed;
            }
            
            // ClearValue removes the local value just assigned, so IsLockProgressShown falls back
            // to its default or to a style or binding value instead of staying locally false.
            ClearValue(IsLockProgressShownProperty);

            if (SiCKeyboardManager.Instance != null)
            {
                SiCKeyboardManager.Instance.SetKeyboardLock(this, false);
            }

            // An about screen shown on the lock layer is removed together with the lock and told
            // to unlock its interface.
            if (LockContentLayerInstance.Children.Contains(_aboutScreen))
            {
                LockContentLayerInstance.Children.Remove(_aboutScreen);
                _aboutScreen.UnLockInterface(this);
            }

            // Recover sidepanels
            SiCSidePanelManager.Instance.ShowHiddenSidePanels();
        }

        //! helper method to set the window to a defined size
        private void SetFixedScreenIndependentWindowSize(int width, int height)
        {
        }

        //! helper method to set the windows position to upper left corner
        private void SetWindowPositionToUpperLeftCorner()
        {
        }

        //! callback with signature of \ref SiCCursorManager.dNotifyCursorChanged
        private void HandleCursorChangeForTouch_Wait(bool bShowCursor)
        {
            // Shows the alternative wait animation in place of the wait cursor when touch input is
            // active and the lock progress control is not visible. It hides the animation again
            // only if it was shown here. Example: a wait request during touch input with no lock
            // animation shows the layer, and the later hide request collapses it because
            // _isWaitCursorAlternativeShown is true. The visibility change is queued with
            // BeginInvoke, while the flag changes at once.
            bool isLockLoopCtrlHidden = _lockLoopControl == null || _lockLoopControl.Visibility == Visibility.Collapsed;
            if ( (bShowCursor && SiCTouchManager.Instance.IsTouchInputActive && isLockLoopCtrlHidden) || (!bShowCursor && _isWaitCursorAlternativeShown))
            {
                Visibility visState = bShowCursor ? Visibility.Visible : Visibility.Collapsed;
                if (AltWaitAnimationLayerInstance != null)
                {
                    Dispatcher.BeginInvoke(new Action(() => { AltWaitAnimationLayerInstance.Visibility = visState; }));
                }
                _isWaitCursorAlternativeShown = bShowCursor;
            }
        }

        // event functions
        private void GenerateLogCapsule(string menuitem)
        {
            // Logs a menu use together with the current subsystem name, cut to the text after the
            // first underscore and lowercased; for example eSS_DESIGN becomes "design". A name
            // without an underscore gives IndexOf -1, so the whole name is lowercased.
            var subsystem = SiCSubsystemManager.Instance.CurrentSubSystem.ToString();
            subsystem = subsystem.Substring(subsystem.IndexOf('_') + 1).ToLower();
            SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "gui", "menu_item", new { menuitem, subsystem });
        }
        private void GenerateLogWindowloggenTime()
        {
            // Logs elapsed minutes derived from the Stopwatch timestamp. Ticks divided by
            // Stopwatch.Frequency give seconds, which are converted to minutes and rounded by
            // Convert.ToUInt64 to the nearest integer, halves going to the even value. Example:
            // 7290 s is 121.5 min and is logged as 122.
            long thisTick = Stopwatch.GetTimestamp();
            double loggenTimeSec = ((double)thisTick) / Stopwatch.Frequency;
            UInt64 loggenTimeMin = Convert.ToUInt64(TimeSpan.FromSeconds(loggenTimeSec).TotalMinutes);

            SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "startup", "perfcounters", new { type = "os_runtime", value = loggenTimeMin });
        }

        private void GenerateLogRunningInstances()
        {
            // For each of the seven known executable names, counts the running processes with
            // exactly that name or with the suffix Win10 or SW. It logs one analytics record per
            // name with a non-zero count, under the lowercase category name. exeNames and
            // subCategory are read by the same index, so their entries must stay aligned.
            int count;
            // count the running instances of the known applications
            string[] exeNames = { "CEREC", "CEREC Ortho", "inLab", "inLab CAM", "Evvovik Connect", "CEREC Premium", "CEREC CAM" };
            string[] subCategory = { "CEREC", "CEREC Ortho", "inLab", "inLab CAM", "Evvovik Connect", "CEREC Premium", "CEREC CAM" };
            for (short instances = 0; instances < subCategory.Length; instances++)
            {
                count = System.Diagnostics.Process.GetProcessesByName(exeNames[instances]).Length;
                count += System.Diagnostics.Process.GetProcessesByName(exeNames[instances] + "Win10").Length;
                count += System.Diagnostics.Process.GetProcessesByName(exeNames[instances] + "SW").Length;
                if (count > 0)
                {
                    SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "startup", "perfcounters",
                                                new { type = "instances", application = subCategory[instances].ToLower(), count });
                }
            }
        }

        /// <summary>
        /// Create a background layer based on a picture file.
        /// </summary>
        /// <param name="background">Grid element of the main window.</param>
        /// <param name="pathToImage">Full path+filename of the .png file.</param>
        /// <remarks>
        /// The performance of this method is far superior than drawing background directly with DrawingContext or setting "ImageSource".
        /// The special trick is to use the BitmapCacheBrush on a bufferd Image element.
        /// </remarks>
        /// <returns></returns>
        protected bool SetCachedBackgroundImage(Grid background, string pathToImage)
        {
            // first step: verify if file is available
            if (!File.Exists(pathToImage))
            {
                // A missing file returns false before anything is replaced, leaving the current
                // background in place.
                return false;
            }

            // second step: prevent the file being blocked
            bool bResult = false;
            // The stream is opened read-only and closed in finally. With CacheOption OnLoad,
            // EndInit reads the whole image into memory, so closing the stream afterwards does not
            // affect the bitmap and the file stays free for other users.
            FileStream fs = null;
            try
            {
                // bitmap opened
                fs = new System.IO.FileStream(pathToImage, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                var bi = new BitmapImage();
                bi.BeginInit();

                // force load and release file
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.StreamSource = fs;
                bi.EndInit();
                // Freezing makes the bitmap read-only and usable from threads other than the one
                // that created it.
                bi.Freeze();

                // create Image-element which holds the Bitmap
                var img = new System.Windows.Controls.Image();
                img.Source = bi;
                img.Stretch = Stretch.Fill;
                img.CacheMode = new BitmapCache()
                {
                    RenderAtScale = 1.0d,
                    EnableClearType = true,
                    SnapsToDevicePixels = true
                };

                // The background is a BitmapCacheBrush targeting the stretched Image, so the
                // picture is rendered once into a cached bitmap at scale 1.0 and painted from that
                // cache.
                var cbr = new BitmapCacheBrush
                {
                    AutoLayoutContent = true,
                    Target = img,
                    BitmapCache = new BitmapCache()
                    {
                        RenderAtScale = 1.0d,
                        EnableClearType = true,
                        SnapsToDevicePixels = true
                    }
                };
                background.Background = cbr;
                bResult = true;
            }
            catch (Exception)
            {
                // never mind, Exception handling is done in application
                // but if it fails we return false to leave opportunity to do something else
            }
            finally
            {
                // release the file!! very important
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
            // False for a missing file or for any exception while loading, which the catch
            // swallows; true only after the brush has been assigned.
            return bResult;
        }

        //! helper function to set initial window position (restored from configuration data)
        protected void SetInitialWindowPosition()
        {
            // Restores the window from the user configuration, with an application property
            // "windowstate" taking precedence. It defaults to "maximized" when reading the
            // configuration throws or the stored number is none of the three states. "minimized"
            // opens as a normal resizable window, "maximized" restores the saved WindowStyle
            // (borderless by default), and any other text falls back to a normal resizable window.
            string state = "maximized";
            WindowState st;
            try
            {
                st = (WindowState)SiCConfigurationManager.Instance.GetConfigInt(
                        SiCConfigurationManager.SiEConfigScope.User,
                        SiCConfigurationManager.SiEConfigSection.MainWindow, "WindowState", (int)WindowState.Maximized, true);

                switch (st)
                {
                    case WindowState.Maximized:
                        state = "maximized";
                        break;
                    case WindowState.Minimized:
                        state = "minimized";
                        break;
                    case WindowState.Normal:
                        state = "normal";
                        break;
                }
            }
            catch (Exception)
            {
                // never mind if config is not found (use defaults)
            }


            // The property value is compared in lower case, so "Normal" and "normal" behave alike;
            // an empty value skips all changes below.
            if (Application.Current.Properties.Contains("windowstate"))
            {
                state = Application.Current.Properties["windowstate"].ToString().ToLower();
            }

            if (state.Length > 0)
            {
                if (state == "minimized")
                {
                    WindowState = WindowState.Normal;
                    WindowStyle = WindowStyle.SingleBorderWindow;
                    ResizeMode = ResizeMode.CanResize;
                }
                else if (state == "maximized")
                {

                    // for fullscreen we reset the window style and resize settings
                    WindowStyle = (WindowStyle)SiCConfigurationManager.Instance.GetConfigInt(
                                                        SiCConfigurationManager.SiEConfigScope.User,
                                                        SiCConfigurationManager.SiEConfigSection.MainWindow,
                                                        "WindowStyle", (int)WindowStyle.None, true);
                    // Any saved style other than None is normalised to a single border with
                    // resizing; with None the resize mode is left as it is.
                    if (WindowStyle != WindowStyle.None)
                    {

                        WindowStyle = WindowStyle.SingleBorderWindow;
                        ResizeMode = ResizeMode.CanResize;

                    }

                    WindowState = WindowState.Maximized;
                }
                else
                {
                    // when in doubt set normal window and rest mode to fixed size
                    WindowState = WindowState.Normal;
                    WindowStyle = WindowStyle.SingleBorderWindow;
                    ResizeMode = ResizeMode.CanResize;
                }
            }
        }

        #endregion

        #region interface functions to/from all windows/scene/sidepanels

        /// <summary>
        /// Wird für die Unterscheidung ob das Programm wirklich beendet werden soll
        /// </summary>
        public bool ShutDownAllowed { get; set; }

        /// <summary>
        /// Member to hold instance of SiCD3DISceneControl, read from template definition
        /// </summary>
        public SiCD3DISceneControl MainSceneInstance
        {
            // Looks up the template part named MainScene through Template.FindName, falling back
            // to GetTemplateChild when the template is null or the name is not found, and caches
            // the control. While it cannot be found, every read throws ApplicationException and
            // leaves _isMainSceneNull true, so callers that only need to test should use
            // IsMainSceneInstanceNull.
            get
            {
                if (_mainScene == null)
                {
                    object sceneControl = this.Template?.FindName("MainScene", this);
                    if (sceneControl == null)
                    {
                        sceneControl = this.GetTemplateChild("MainScene");
                    }

                    _mainScene = sceneControl as SiCD3DISceneControl;
                    _isMainSceneNull = (_mainScene == null);
                    if (_isMainSceneNull)
                    {
                        throw new ApplicationException(string.Format("{0}-Object instance MainScene not found !", nameof(SiCD3DISceneControl)));
                    }
                }
                else
                {
                    _isMainSceneNull = false;
                }

                return _mainScene;
            }
        }

        /// <summary>
        /// Helper value to ask if main window scene instance is instantiated
        /// </summary>
        public bool IsMainSceneInstanceNull
        {
            // Reflects only the last read of MainSceneInstance: it starts true and turns false
            // after the first successful lookup.
            get
            {
                return _isMainSceneNull;
            }
        }

        /// <summary>
        /// Searches the visual tree for the first SiCCrystalHeaderBar rather than a template name,
        /// and caches it. The search repeats on each read until one is found, and each failed read
        /// throws.
        /// </summary>
        public SiCCrystalHeaderBar HeaderBarCtrlInstance
        {
            get
            {
                if (_headerBar == null)
                {
                    _headerBar = SiCWpfHelper.FindVisualChild<SiCCrystalHeaderBar>(this);
                }
                if (_headerBar == null)
                {
                    throw new ApplicationException(string.Format("{0}-Object instance headerBarCtrl not found !", nameof(SiCCrystalHeaderBar)));
                }
                return _headerBar;
            }
        }

        /// <summary>
        /// Instance that holds the Canvas for the ElementAdorner
        /// </summary>
        public Canvas AdornerLayer
        {
            // Cached template part lookup; it needs the template to be set, and a missing part
            // throws on every read.
            get
            {
                if (_adornerLayer == null)
                {
                    _adornerLayer = (Canvas) this.Template.FindName("adornerLayer", this);
                }

                if (_adornerLayer == null)
                {
                    throw new ApplicationException(string.Format("{0}-Object instance 'adornerLayer' not found !", nameof(Canvas)));
                }
                return _adornerLayer;
            }
        }
        
        /// <summary>
        /// LockLoop Control
        /// </summary>
        protected SiCLockLoopControl LockLoopControl
        {
            get
            {
                return _lockLoopControl;
            }
        }

        /// <summary>
        /// Instance holding a Grid to hide Waitanimation
        /// </summary>
        protected Grid AltWaitAnimationLayerInstance
        {
            // Unlike most accessors here, this one returns null when the template has no
            // AltWaitAnimationLayer, and the lookup is retried on the next read.
            get
            {
                if (_altWaitAnimationLayer == null)
                {
                    _altWaitAnimationLayer = (Grid)this.Template.FindName("AltWaitAnimationLayer", this);
                }

                return _altWaitAnimationLayer;
            }
        }

        /// <summary>
        /// returns the CrystalOptionDrawerControl Instance coming from the Template 
        /// If container control has content the content instance is returned; otherwise null!
        /// </summary>
        public SiCCrystalOptionDrawerControl CrystalOptionDrawerInstance
        {
            // Caches the drawer only once the container holds a SiCCrystalOptionDrawerControl.
            // While the container is empty or holds other content, it returns null and looks again
            // on the next read.
            get
            {
                if (_crystalOptionDrawer == null)
                {
                    _crystalOptionDrawer = CrystalOptionDrawerContentControlInstance?.Content as SiCCrystalOptionDrawerControl;
                }

                return _crystalOptionDrawer;
            }
        }

        /// <summary>
        /// returns the CrystalOptionDrawerContentControl Instance coming from the Template 
        /// </summary>
        protected ContentControl CrystalOptionDrawerContentControlInstance
        {
            // Returns null when the template lacks the container; the cast throws if the named
            // part is not a ContentControl.
            get
            {
                if (_crystalOptionDrawerContentControl == null)
                {
                    _crystalOptionDrawerContentControl = (ContentControl)this.Template.FindName("CrystalOptionDrawerContentControl", this);
                }

                return _crystalOptionDrawerContentControl;
            }
        }

        /// <summary>
        /// instance of grid to use for background layer
        /// </summary>
        protected Grid BackgroundLayerInstance
        {
            // Throws on every read while the template has no BackgroundLayer grid.
            get
            {
                if (_backgroundLayer == null)
                {
                    _backgroundLayer = (Grid)this.Template.FindName("BackgroundLayer", this);
                }
                if (_backgroundLayer == null)
                {
                    throw new ApplicationException(string.Format("{0}-Object instance BackgroundLayer not found !", nameof(Grid)));
                }
                return _backgroundLayer;
            }
        }

        /// <summary>
        /// instance of panel to use for main content layer
        /// </summary>
        protected Panel MainContentLayerInstance
        {
            // Main content panel. Its IsHitTestVisible flag doubles as the lock marker read by
            // both OnUiLockChanged and Unlock.
            get
            {
                if (_mainContentLayer == null)
                {
                    _mainContentLayer = (Panel)this.Template.FindName("MainContentLayer", this);
                }
                if (_mainContentLayer == null)
                {
                    throw new ApplicationException(string.Format("{0}-Object instance MainContentLayer not found !", nameof(Grid)));
                }
                return _mainContentLayer;
            }
        }

        /// <summary>
        /// Public accessor for private lock content layer
        /// </summary>
        public Grid LockContentLayerInstance
        {
            // Grid shown during a lock; the about screen is placed here as a child and removed on
            // unlock or close.
            get
            {
                if (_lockContentLayer == null)
                {
                    _lockContentLayer = (Grid) this.Template.FindName("LockContentLayer", this);
                }

                if (_lockContentLayer == null)
                {
                    throw new ApplicationException(string.Format("{0}-Object instance LockContentLayer not found !", nameof(Grid)));
                }

                return _lockContentLayer;
            }
        }
       
        /// <summary>
        /// Public accessor for private Background extension
        /// </summary>
        public SiCBackgroundExtensionBottom BackgroundExtensionBottomInstance
        {
            get
            {
                if (_backgroundExtensionBottom == null)
                {
                    _backgroundExtensionBottom = (SiCBackgroundExtensionBottom)this.Template.FindName("BackgroundExtensionBottom", this);
                }

                if (_backgroundExtensionBottom == null)
                {
                    throw new ApplicationException(string.Format("{0}-Object instance BackgroundExtensionBottom not found !", nameof(SiCBackgroundExtensionBottom)));
                }

                return _backgroundExtensionBottom;
            }
        }

        /// <summary>
        /// public accessor for private LockActivationLayer
        /// </summary>
        public FrameworkElement LockActivationLayerInstance
        {
            // Its IsEnabled state decides whether the window procedure adds the touch-locked flag
            // to raw HID input.
            get
            {
                if (_lockActivationLayer == null)
                {
                    _lockActivationLayer = (FrameworkElement)this.Template.FindName("LockActivationLayer", this);
                }

                if (_lockActivationLayer == null)
                {
                    throw new ApplicationException(string.Format("{0}-Object instance dockBarCtrl not found !", "SiCCrystalDockBar"));
                }

                return _lockActivationLayer;
            }
        }

        /// <summary>
        /// Gets or sets the IsLockProgressShown value.  This value
        /// indicates if the ProgressIndicator should be shown or hidden. 
        /// </summary>
        [Browsable(true), Description("Gibt zurück oder setzt einen Wert, der festlegt, ob der LockProgressIndicator angezeigt werden soll oder nicht. ")]
        public bool IsLockProgressShown
        {
            get { return (bool)GetValue(IsLockProgressShownProperty); }
            set { SetValue(IsLockProgressShownProperty, value); }
        }

        /// <summary>
        /// Gibt zurück oder setzt die Datenstruktur für Lock/Unlock RequestDelineations.
        /// </summary>
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt ein Datenpaket, dass Informationen für das Sperren des Bildschirms bereitstellt.")]
        [Browsable(true)]
        public SiSLockInterfaceData UiLock
        {
            get
            {
                return (SiSLockInterfaceData)GetValue(UiLockProperty);
            }
            set
            {
                SetValue(UiLockProperty, value);
            }
        }

        /// <summary>
        /// Change callback of UiLock. An activate-override request unlocks the window once if it is
        /// locked and enters override mode. A deactivate request replays the last stored request
        /// that carries data, then leaves override mode. Any other request is stored as the last
        /// one: in override mode only its thread ID is added or removed, otherwise it goes to the
        /// instance OnUiLockChanged. Example: lock A, override on (A is unlocked), lock B recorded,
        /// override off, B applied.
        /// </summary>
        private static void OnUiLockChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var uiw = obj as SiCCommonMainWindow;
            if (null != uiw)
            {
                var me = new SiCUiLockChangedEventArgs(args.NewValue as SiSLockInterfaceData, UiLockChangedEvent, uiw);

                if (me.ActivateUnlockOverride())
                {
                    if (uiw._isLocked && !uiw._overrideActive)
                    {
                        uiw.Unlock(true);
                    }
                    uiw._overrideActive = true;
                }
                else if (me.DeactivateUnlockOverride())
                {
                    if ((uiw._lastLockData != null) && (uiw._lastLockData.Data != null) && uiw._overrideActive)
                    {
                        // Replaying the stored arguments makes the lock state follow the latest
                        // request, even if several requests arrived during the override.
                        uiw.OnUiLockChanged(uiw, uiw._lastLockData);
                    }
                    uiw._overrideActive = false;
                }
                else
                {
                    uiw._lastLockData = me;
                    if (uiw._overrideActive)
                    {
                        if (me.IsLocked())
                        {
                            uiw.AddThreadId(me.Data.uiThreadID);
                        }
                        else
                        {
                            uiw.RemoveThreadId(me.Data.uiThreadID);
                        }
                    }
                    else
                    {
                        uiw.OnUiLockChanged(uiw, me);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the LockDescription value.  This value
        /// indicates if the LockDescription should be changed/shown or hidden. 
        /// </summary>
        [Browsable(true), Description("Gibt zurück oder setzt einen Text der angezeigt werden soll, wenn eine Locking-Nachricht mit Description eintrifft.")]
        public string LockDescription
        {
            get { return (string)GetValue(LockDescriptionProperty); }
            set { SetValue(LockDescriptionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the HasWorkIndicator value.  This value
        /// indicates if the an WorkIndicator is visible on the scene or not. 
        /// </summary>
        [Category("Evvovik")]
        [Description("Gibt an ob ein WaitIndicator auf der Szene sichtbar ist")]
        [Browsable(true)]
        public bool HasWorkIndicator
        {
            get { return (bool)GetValue(HasWorkIndicatorProperty); }
            set { SetValue(HasWorkIndicatorProperty, value); }
        }

        /// <summary>
        /// Fires when the UiLock dependency property has changed. 
        /// </summary>
        [Category("Evvovik")]
        [Description("Fügt hinzu oder entfernt einen Eventhandler für ein Event welches gefeuert wird, wenn sich die Property UiLock geändert hat.")]
        [Browsable(true)]
        public event UiLockChangedEventHandler UiLockChanged
        {
            add { AddHandler(UiLockChangedEvent, value); }
            remove { RemoveHandler(UiLockChangedEvent, value); }
        }

        /// <summary>
        /// Notify side panels when MouseClick happend.
        /// </summary>
        public static event Action<ESubsystemMap> NotifyMouseClick_Event;

        /// <summary>
        /// Notifies when the user interface gets locked or unlocked.
        /// </summary>
        public static event Action<Boolean> NotifyWaitTimeActivityChanged;

        /// <summary>
        /// Available color schemes
        /// </summary>
        public enum ColorScheme
        {
            Default,
            Dark,
            Gray,
        };
        #endregion

        /// <summary>
        /// Starts true and is updated by every read of MainSceneInstance.
        /// </summary>
        private bool _isMainSceneNull = true;

        #region interface functions to/from SiCCommonApp

        // Each product GUI derives its main window from this class and implements its API.
        public abstract SiICommonAPIHandler ApiHandler { get; }
        /// <summary>
        /// Decides at source initialisation whether the window closes with a configuration error,
        /// whether a close may proceed without a quit request, and whether the command line is
        /// interpreted at GUI start.
        /// </summary>
        public abstract bool IsAppRequirements();
        /// <summary>
        /// Detail code shown in that configuration error, formatted with "D" as a plain decimal
        /// number.
        /// </summary>
        public abstract int GetAppRequirementsDetailCode();
        /// <summary>
        /// Guards every start path; StartGui's result decides whether the post-start steps in
        /// StartGUIInternal run.
        /// </summary>
        public abstract bool IsGuiStarted();
        public abstract bool StartGui();
        public abstract bool StopGui();
        /// <summary>
        /// A false result closes the main window right after StartGui succeeded.
        /// </summary>
        protected abstract bool CheckStartupConditions();
        /// <summary>
        /// Called during construction, after the language manager has been initialised with the
        /// configured culture.
        /// </summary>
        protected abstract void LoadLanguageResources();

        /// <summary>
        /// Basis Konstruktor für die SiCCommonMainWindow
        /// </summary>
        public SiCCommonMainWindow()
        {
            // The order matters: managers come first because the shortcut and command binding
            // setup reads the configuration manager, and each product hook follows its common
            // step. ApiHandler and LoadLanguageResources are abstract members called from this
            // base constructor, so derived overrides run before the derived constructor body.
            // _this is set inside InitLua, and the application evaluates its API only after
            // everything else is connected.
            _lastThreadIds = new List<uint>();
            _lastWindowState = WindowState.Normal;
            InitCommonManagers();
            InitProductManagers();
            InitCommonInputBindings();
            InitProductInputBindings();
            InitCommonCommandBindings();
            InitProductCommandBindings();
            MessageDelegatesHandler.PlaySound += MessageDelegatesHandler_PlaySound;
            MessageDelegatesHandler.LockInterface += MessageDelegatesHandler_LockInterface;
            MessageDelegatesHandler.ShowMessageBox += MessageDelegatesHandler_ShowMessageBox;
            MessageDelegatesHandler.ShowFileDialog += MessageDelegatesHandler_ShowFileDialog;
            MessageDelegatesHandler.ShowAboutDialogMsgArrived += MessageDelegatesHandler_ShowAboutDialog;

            SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;
            //initialize GUI LUA variables
            InitLua();

            SiCCursorManager.NotifyCursorChanged_Wait += HandleCursorChangeForTouch_Wait;

            SiCTouchKeyboardManager.IsTouchKeyboardVisibleChanged += OnIsTouchKeyboardVisibleChanged;
            Loaded += SiCCommonMainWindow_Loaded;
            Unloaded += SiCCommonMainWindow_Unloaded;

            SiCCommonApp app = Application.Current as SiCCommonApp;
            app.OnEvaluateAPI();
        }

        /// <summary>
        /// Removes the right-click tooltip handler that Loaded or OnToggleRessource may have added.
        /// </summary>
        private void SiCCommonMainWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            this.PreviewMouseRightButtonDown -= ActivateImagePathTooltipOnRightButtonDown;
        }

        /// <summary>
        /// Creates the shared singletons. The application information manager receives the product
        /// info from ApiHandler before the other managers start. The configuration and its startup
        /// culture must exist before the language manager is initialised, the language resources
        /// are loaded and ConfigureBlurring reads its setting. The window also registers itself as
        /// the main drag-and-drop target.
        /// </summary>
        private void InitCommonManagers()
        {
            Win32Helper.DisableWPFTabletSupport();

            // create necessary instances
            SiCApplicationInformationManager.InitInstance();
            SiSProductInfo productInfo = ApiHandler.GetProductInfo();
            if (productInfo != null)
            {
                SiCApplicationInformationManager.Instance.ProductInfo = productInfo;
            }
            SiCStepMenuManager.InitInstance();
            SiCConfigurationManager.InitInstance();
            SiCConfigurationManager.Instance.InitStartupCulture();

            // init language manager
            SiCLanguageManager.Init(SiCConfigurationManager.Instance.GetCulture());
            LoadLanguageResources();
            SiCLanguageManager.CultureChanged += SiCLanguageManager_CultureChanged;

            SiCRestorationManager.InitInstance();
            SiCUserNotificationManager.InitInstance();
            SiCSelectionListManager.InitInstance();
            SiCUITransformationManager.InitInstance();
            SiCShortcutManager.InitInstance();
            SiCOrderSelection.InitInstance();
            SiCFastInteractionBagelAdapter.InitInstance();
            SiCOdontogramManager.InitInstance();
            SiCOdontogramManager.Instance.NotifyOdontogramConsumer();
            SiCDragDropFileManager.InitInstance();
            SiCDragDropFileManager.Instance.Register(this, SiEDragDropTarget.eDDT_MainWindow);
            SiCLegendManager.InitInstance();
            SiCCrystalLayerManager.InitInstance();
            SiCUserMessageManager.InitInstance();
            SiCNotificationBubbleManager.InitInstance();

            ConfigureBlurring();

            SiCHelpManager.InitInstance();
            SiCDockbarManager.InitInstance();
            SiCDialogManager.InitInstance();
            SiCFeatureHintMessageManager.InitInstance();
            SiCMessageBoxRegistryManager.InitInstance();
            SiCSystemStatus.InitInstance();
            SiCAcquireDeviceModel.InitInstance();
            SiCSystemActivity.InitInstance();
            SiCUsabilityManager.InitInstance();
        }

        /// <summary>
        /// Forwards every culture change to the product API handler.
        /// </summary>
        private void SiCLanguageManager_CultureChanged(object sender, CultureChangeEventArgs e)
        {
            ApiHandler.OnCultureChanged(e.NewCultureInfo);
        }

        /// <summary>
        /// Starts memory monitoring with the given refresh interval and limits, validating only the
        /// PhysicalAvailable value. When a limit is crossed,
        /// SiCSystemInformationManager_LimitReached logs and may show a warning.
        /// </summary>
        void InitSystemInformationManager()
        {
            SiCSystemInformationManager.InitInstance();

            SiCSystemInformationManager.Instance.LimitReached += SiCSystemInformationManager_LimitReached;
            SiCSystemInformationManager.Instance.SetRefreshInterval(500);
            SiCSystemInformationManager.Instance.SetLowerMemoryLimit(400);
            SiCSystemInformationManager.Instance.SetUpperMemoryLoadLimit(95);
            SiCSystemInformationManager.Instance.EnableLimitValidation("PhysicalAvailable");
            SiCSystemInformationManager.Instance.Start();
        }

        /// <summary>
        /// Counterpart called from OnClosing during the final shutdown.
        /// </summary>
        void ExitSystemInformationManager()
        {
            SiCSystemInformationManager.ExitInstance();
        }

        /// <summary>
        /// This routine initializes all the managers needed by the product
        /// </summary>
        protected virtual void InitProductManagers()
        {
        }

        /// <summary>
        /// Registers the common workflow and navigation shortcuts. The help shortcut is registered
        /// only when the header bar configuration offers help, the same condition under which
        /// InitCommonCommandBindings binds the help command.
        /// </summary>
        private void InitCommonInputBindings()
        {
            SiCShortcutManager scm = SiCShortcutManager.Instance;
            scm.RegisterShortcut(Commands.WorkflowMessage.Level1.SiCWFM1Tabs.CloseCaseActivate);
            scm.RegisterShortcut(Commands.WorkflowMessage.Level1.SiCWFM1Tabs.Save);
            scm.RegisterShortcut(Commands.WorkflowMessage.Level1.SiCWFM1Tabs.SaveAs);
            scm.RegisterShortcut(Commands.WorkflowMessage.Level2.SiCWFM2Administration.ImportCase);
            scm.RegisterShortcut(Commands.WorkflowMessage.Level2.SiCWFM2Administration.ExportCase);
            scm.RegisterShortcut(Commands.WorkflowMessage.Level1.SiCWFM1Tabs.PluginsActivate);
            scm.RegisterShortcut(Commands.WorkflowMessage.Level1.SiCWFM1Tabs.QuitRequest);

            if (SiCConfigurationManager.Instance.Configuration.HeaderBarConfiguration.IsHelpAvailable)
            {
                scm.RegisterShortcut(Commands.WorkflowMessage.Level1.SiCWFM1Tabs.HelpActivate);
            }
            scm.RegisterShortcut(Commands.WorkflowMessage.Level1.SiCWFM1Tabs.ConfigurationActivate);

            scm.RegisterShortcut(Commands.UI.SiCNavigation.ToggleContentLayer);
            scm.RegisterShortcut(Commands.UI.SiCNavigation.ToggleForegroundLayer);
            scm.RegisterShortcut(Commands.UI.SiCNavigation.ToggleBackgroundLayer);
            scm.RegisterShortcut(Commands.UI.SiCNavigation.ToggleDisplayOptions);
            scm.RegisterShortcut(Commands.UI.SiCNavigation.ToggleDisplayFps);
            scm.RegisterShortcut(Commands.UI.SiCNavigation.ToggleFullscreen);
            scm.RegisterShortcut(Commands.UI.SiCNavigation.ToggleRessource);
        }

        protected virtual void InitProductInputBindings()
        {
        }

        /// <summary>
        /// Routes the workflow commands through OnActionExecuted and OnActionCanExecute, which post
        /// the command's action object or a dedicated message, and binds the navigation commands to
        /// their own handlers. Product windows add further bindings in InitProductCommandBindings,
        /// which the constructor calls right after this method.
        /// </summary>
        private void InitCommonCommandBindings()
        {
            // WorkflowCommands
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.TabConfigurationActivate,
                                            OnActionExecuted, OnActionCanExecute));

            if (SiCConfigurationManager.Instance.Configuration.HeaderBarConfiguration.IsHelpAvailable)
            {
                CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.HelpActivate, OnActionExecuted, OnActionCanExecute));
            }

            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.QuickHelpActivate, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.ProductHomepageActivate, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.QuitRequest, OnActionExecuted, OnActionCanExecute));
            
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.Save, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.SaveAs, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.AboutCaseActivate, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.CloseCaseActivate, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.RecentFileListActivate, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.StartApplication, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.PortalActivate, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.LicensemanagmentActivate, OnActionExecuted, OnActionCanExecute));

            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level2.SiCWFM2.AdministrationCreateCase, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level2.SiCWFM2.AdministrationOpenCase, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level2.SiCWFM2.AdministrationImportCase, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level2.SiCWFM2.AdministrationExportCase, OnActionExecuted, OnActionCanExecute));

            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.PluginsActivate, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.ShowAboutDialog, OnActionExecuted, OnActionCanExecute));

            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.CloseActiveJobActivate, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.AddJobActivate, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.SaveActive, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.HubActivate, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level1.SiCWFM1.SendToLab, OnActionExecuted, OnActionCanExecute));

            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level2.SiCWFM2.RestorationActivateElement, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level2.SiCWFM2.RestorationSetCamera, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level2.SiCWFM2.RestorationZoom, OnActionExecuted, OnActionCanExecute));

            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level3.SiCWFM3.MarginBack, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level3.SiCWFM3.MarginForward, OnActionExecuted, OnActionCanExecute));

            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level3.SiCWFM3.RestorationBack, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level3.SiCWFM3.RestorationForward, OnActionExecuted, OnActionCanExecute));

            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level3.SiCWFM3.RestorationToolSelectionStart, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level3.SiCWFM3.MarginToolSelectionStart, OnActionExecuted, OnActionCanExecute));

            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level3.SiCWFM3.MarginToolNothing, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level3.SiCWFM3.MarginToolSmooth, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level3.SiCWFM3.MarginToolCut, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level3.SiCWFM3.MarginToolReplace, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level3.SiCWFM3.MarginToolFormAdd, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level3.SiCWFM3.MarginToolFormSubtract, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(WorkflowMessageMacros.Level3.SiCWFM3.MarginUndo, OnActionExecuted, OnActionCanExecute));

            //SiCCommandBindings
            CommandBindings.Add(new CommandBinding(SiCNavigation.ToggleFullscreen, OnToggleFullscreen, OnCanToggleFullscreen));
            CommandBindings.Add(new CommandBinding(SiCNavigation.ShowHelp, OnActionExecuted, OnActionCanExecute));
            CommandBindings.Add(new CommandBinding(SiCNavigation.Minimize, OnMinimize, OnCanMinimize));
            CommandBindings.Add(new CommandBinding(SiCNavigation.ToggleDisplayOptions, OnToggleDisplayOptions, OnCanToggleDisplayOptions));
            CommandBindings.Add(new CommandBinding(SiCNavigation.ToggleDisplayFps, OnToggleDisplayFps, OnCanToggleDisplayFps));
            CommandBindings.Add(new CommandBinding(SiCNavigation.ToggleForegroundLayer, OnToggleForegroundLayer, OnCanToggleForegroundLayer));
            CommandBindings.Add(new CommandBinding(SiCNavigation.ToggleContentLayer, OnToggleContentLayer, OnCanToggleContentLayer));
            CommandBindings.Add(new CommandBinding(SiCNavigation.ToggleBackgroundLayer, OnToggleBackgroundLayer, OnCanToggleBackgroundLayer));
            CommandBindings.Add(new CommandBinding(SiCNavigation.ToggleRessource, OnToggleRessource, OnCanToggleRessource));
        }

        protected virtual void InitProductCommandBindings()
        {
        }

        /// <summary>
        /// Creates the Lua glue with an adapter bound to this window's dispatcher, which also
        /// becomes the Lua handler's default. It then passes every assembly loaded at this moment
        /// to the glue collection, except those whose full name contains one of the excluded
        /// substrings; assemblies loaded later are not scanned here. _this is assigned last, which
        /// enables the static Lua functions.
        /// </summary>
        void InitLua()
        {
            SiCDispatcherSynchronizeInvokeAdapter synchronizeInvokeAdapter = new SiCDispatcherSynchronizeInvokeAdapter(Dispatcher);
            _luaGlueCollection = new SiCLuaGlueCollection(synchronizeInvokeAdapter);
            SiCAPILuaHandler.DefaultSynchronizeInvoke = synchronizeInvokeAdapter;

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!assembly.FullName.Contains("Unity") 
                    && !assembly.FullName.Contains("PortalClient") 
                    && !assembly.FullName.Contains("Evvovik.ServerApi") 
                    && !assembly.FullName.Contains("Evvovik.Discovery") 
                    && !assembly.FullName.Contains("Evvovik.Tools") 
                    && !assembly.FullName.Contains("Evvovik.Registration.Client"))
                {
                    _luaGlueCollection.AddAll(assembly);
                }
                
            }
            _this = this;
        }

        /// <summary>
        /// Handles the request to enable or disable crystal blur effect.
        /// </summary>
        private void ConfigureBlurring()
        {
            // System-scope setting that defaults to enabled when the value is not configured.
            SiCManagedEffectLayerPresenterCrystalBlurEffect.IsCrystalBlurEffectEnabled =
                        SiCConfigurationManager.Instance.GetConfigBool(
                                                SiCConfigurationManager.SiEConfigScope.System,
                                                SiCConfigurationManager.SiEConfigSection.MainWindow,
                                                "CrystalBlurEffectEnabled",
                                                true, true);
        }
        #endregion

        #region windows eventhandler management

        /// <summary>
        /// Starts the GUI once the template is applied: at once if the scene is already
        /// initialised, otherwise from its InitializationDone event. The lock progress control is
        /// cached from the template for the lock handling.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (!IsGuiStarted() && MainSceneInstance != null)
            {
                if (MainSceneInstance.IsSceneInited)
                {
                    StartGUIDispatched();
                }
                else
                {
                    MainSceneInstance.InitializationDone += MainSceneInstance_InitializationDone;
                }
            }

            if (_lockLoopControl == null)
            {
                _lockLoopControl = (SiCLockLoopControl)this.Template.FindName("LockLoopControl", this);
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        /// <summary>
        /// When the window is maximized without a resize frame and owns no open window, losing
        /// activation triggers a redraw.
        /// </summary>
        protected override void OnDeactivated(EventArgs e)
        {
            base.OnDeactivated(e);

            if (ResizeMode != ResizeMode.CanResize && WindowState == WindowState.Maximized && OwnedWindows.Count == 0)
            {
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Closing runs in stages. A close after shutdown has begun (_isClose) posts a quit message
        /// and cancels. Otherwise a close that is not allowed is cancelled and turned into a quit
        /// workflow request, after removing an open about screen; a window whose requirements
        /// failed may always close. An allowed close saves the window state and style, stops the
        /// managers, sound and GUI, detaches the static event handlers and dispatches the
        /// application shutdown.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // log memory information on shutdown
            SiCSystemInformationQuery query = SiCSystemInformationQueryFactory.CreateSystemKernel32();
            if (query != null && query.ProcessQuery())
            {
                string physicalTotal = string.Empty;
                query.GetValue("PhysicalTotal", out physicalTotal);
                string physicalAvailable = string.Empty;
                query.GetValue("PhysicalAvailable", out physicalAvailable);
                // Both memory values are divided by 1048576 (2^20); for example 17179869184
                // becomes 16384.
                SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "shutdown", "perfcounters",
                    new { type = "memory", total = ulong.Parse(physicalTotal) / 1048576ul, available = ulong.Parse(physicalAvailable) / 1048576ul });
            }

            // _shutDown is set only in this branch, so the Kill at the end of this method runs
            // only when this branch executed through a nested close request while the shutdown
            // steps below were running.
            if (_isClose)
            {
                Helpers.SiCWin32Helper.PostQuitMessage(0);
                e.Cancel = true;
                _shutDown = true;
                return;
            }

            if (!IsAppRequirements())
            {
                ShutDownAllowed = true;
            }

            if (!ShutDownAllowed)
            {
                e.Cancel = true;

                if (LockContentLayerInstance.Children.Contains(_aboutScreen))
                {
                    LockContentLayerInstance.Children.Remove(_aboutScreen);
                    _aboutScreen.UnLockInterface(this);
                }

                // The quit request goes through the workflow command, with the main window as
                // target, and only when it can execute.
                if (WorkflowMessageMacros.Level1.SiCWFM1Tabs.QuitRequest.CanExecute(null, Application.Current.MainWindow))
                {
                    WorkflowMessageMacros.Level1.SiCWFM1Tabs.QuitRequest.Execute(null, Application.Current.MainWindow);
                }
                return;
            }

            // From here on the close is final: _isClose sends any further close request into the
            // quit branch above, and the Lua glue is removed before the managers stop.
            _isClose = true;
            _luaGlueCollection.RemoveAll();

            // store window settings
            WindowState state = WindowState;
            // A minimized window is stored as Normal, so the next start never opens minimized.
            if (state == WindowState.Minimized)
            {
                state = WindowState.Normal;
            }
            SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.MainWindow, "WindowState", (int)state);
            SiCConfigurationManager.Instance.SetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.MainWindow, "WindowStyle", (int)WindowStyle);

            SiCDeviceChangeManager.Instance.UnregisterDevices();
            ExitSystemInformationManager();
            ShutDownAllowed = false;
            SiCSoundController.Instance.Exit();
            StopGui();
            MainSceneInstance.RenderingEnabled = false;

            SiCCursorManager.NotifyCursorChanged_Wait -= HandleCursorChangeForTouch_Wait;
            SiCTouchKeyboardManager.IsTouchKeyboardVisibleChanged -= OnIsTouchKeyboardVisibleChanged;

            SiCCommonApp.DispatchAndShutdown();

            // Kill ends the process at once, without the normal application exit path.
            if (_shutDown)
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        /// <summary>
        /// Runs once the HWND exists. When the requirements are not met, it shows a configuration
        /// error naming RegionID if the region ID is 0, or the detail code otherwise, and closes.
        /// Otherwise it hooks MainWindow_WindowProc into the window's message loop and registers
        /// the window for WM_TOUCH, which OnTouchMessage processes.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            if (!IsAppRequirements())
            {
                SiSMessageBoxData messageBoxData = new SiSMessageBoxData();
                if (SiCApplicationInformationManager.Instance.RegionCountryID == 0)
                {
                    messageBoxData.sCaption = SiCLanguageManager.TranslateString("IDS_ERROR", "");
                    messageBoxData.sText = string.Format(SiCLanguageManager.TranslateString("IDS_ERROR_CONFIG_FAILED", ""), "RegionID");
                }
                else
                {
                    messageBoxData.sCaption = SiCLanguageManager.TranslateString("IDS_ERROR", "");
                    messageBoxData.sText = string.Format(SiCLanguageManager.TranslateString("IDS_ERROR_CONFIG_FAILED", ""), GetAppRequirementsDetailCode().ToString("D"));
                }
                SiCMessageBoxWindow.Show(this, messageBoxData, IntPtr.Zero, false, null);
                Close();
                return;
            }

            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            HwndSource.FromHwnd(hwnd).AddHook(MainWindow_WindowProc);
            Win32Helper.RegisterTouch(hwnd);
            UpdateLayout();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Marks the key as handled when only Alt is held and no shortcut indicator key is
            // down, so the Alt press does not continue through the default key handling.
            if (Keyboard.Modifiers == ModifierKeys.Alt && !SiCKeyboardManager.IsAnyKeyPressed(null, SiCKeyboardManager.ShortcutIndicatorTriggerKeys))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Unsubscribes first, so a later initialisation event cannot queue another start from
        /// here.
        /// </summary>
        private void MainSceneInstance_InitializationDone(object sender, EventArgs e)
        {
            if (MainSceneInstance != null)
            {
                MainSceneInstance.InitializationDone -= MainSceneInstance_InitializationDone;
                StartGUIDispatched();
            }
        }

        /// <summary>
        /// Logs startup analytics. In the resource-key culture the image path tooltip is enabled
        /// right away, and on Windows versions other than 7 window feedback is disabled through the
        /// handle.
        /// </summary>
        private void SiCCommonMainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            GenerateLogWindowloggenTime();
            GenerateLogRunningInstances();

            if (SiCLanguageManager.CurrentCulture.Name.Equals("ky-KG"))
            {
                this.PreviewMouseRightButtonDown += ActivateImagePathTooltipOnRightButtonDown;
            }

            if (Win32Helper.GetWinVersion() != Win32Helper.WinVersion.Win7)
            {
                IntPtr hwnd = new WindowInteropHelper(this).Handle;
                Win32Helper.DisableWindowFeedbackSetting(hwnd);
            }
        }

        /// <summary>
        /// Handles about dialog messages. An update-only message just adds its component list to
        /// the application information. Otherwise it locks the UI without animation through UiLock
        /// and builds a new about screen with the version text, an optional demo splash image and
        /// one grid row per component. It then places the screen on the lock content layer, from
        /// which Unlock or OnClosing removes it.
        /// </summary>
        private void MessageDelegatesHandler_ShowAboutDialog(object sender, ShowAboutDialogEventArgs args)
        {
            SiSMessageGUIAboutDialogData data = args.Data;
            if (data != null)
            {
                SiSProductInfo productInfo = SiCApplicationInformationManager.Instance.ProductInfo;
                string infoText = string.Empty;
                string versionText = SiCLanguageManager.TranslateString("IDS_AboutDlg_Version", "");

                if (SiCApplicationInformationManager.Instance.Product == EProduct.eP_INLAB || SiCApplicationInformationManager.Instance.Product == EProduct.eP_INLAB_CAM)
                {
                    // For the two product IDs checked above, the version text is
                    // major.minor.changeset, with the changeset taken from a version helper. A
                    // version with fewer than three dot parts shows 0.0.0; "5.2.1" gives "5.2."
                    // followed by the helper's value.
                    string[] versionParts = productInfo.sVersion.Split('.');
                    string major = "0";
                    string minor = "0";
                    string changeset = "0";
                    if (versionParts.Length >= 3)
                    {
                        major = versionParts[0];
                        minor = versionParts[1];
                        changeset = PlasticSCM.GetChangeset();
                    }
                    string version = string.Join(".", major, minor, changeset);
                    versionText = versionText + " " + version;
                }
                else
                {
                    versionText = versionText + " " + productInfo.sVersion;
                }

                if (data.m_bUpdateOnly)
                {
                    int count = data.m_aVersionInfoList.Count;
                    string[] names = new string[count];
                    string[] versions = new string[count];
                    int index = 0;
                    foreach (SiSComponentVersionInfo versionInfo in data.m_aVersionInfoList)
                    {
                        names[index] = versionInfo.m_sName;
                        versions[index++] = versionInfo.m_sVersion;
                    }
                    SiCApplicationInformationManager.Instance.AddSWComponentRange(names, versions);
                    return;
                }

                SiSLockInterfaceData lockData = new SiSLockInterfaceData();
                lockData.eMode = ELockInterfaceMode.eLIM_LOCK;
                lockData.eFlags = ELockInterfaceFlags.eLIF_NOANIMATION;
                // Setting UiLock runs OnUiLockChanged synchronously before the screen is built;
                // the lock layer is still made visible explicitly at the end.
                UiLock = lockData;

                _aboutScreen = new SiCAboutScreen();
                _aboutScreen.InfoText = infoText;

                if (data.m_bIsDemoMode)
                {
                    object splashResource;
                    if (SiCThemeSettings.CurrentControlStyle == EControlStyle.Fluent)
                    {
                        splashResource = Application.Current.TryFindResource("SplashInitBackgroundDemo_Fluent");
                    }
                    else
                    {
                        splashResource = Application.Current.TryFindResource("SplashInitBackgroundDemo");
                    }

                    // The demo splash resource may be either an ImageSource or an ImageBrush; any
                    // other type leaves the screen's default image.
                    if (splashResource is ImageSource)
                    {
                        _aboutScreen.SplashImage = (ImageSource)splashResource;
                    }
                    if (splashResource is ImageBrush)
                    {
                        _aboutScreen.SplashImage = ((ImageBrush)splashResource).ImageSource;
                    }
                }

                foreach (SiSComponentVersionInfo versionInfo in data.m_aVersionInfoList)
                {
                    // a version without dot is a numeric region code which is shown by its name
                    string regionCode = versionInfo.m_sVersion.IndexOf('.') == -1 ? versionInfo.m_sVersion.PadLeft(3, '0') : null;
                    // Example: a version "49" has no dot, is padded to "049" and, if a region with
                    // that numeric code exists, is shown by its English name; a dotted version
                    // such as "1.0" is kept. The entry in the message data itself is overwritten.
                    if (regionCode != null)
                    {
                        foreach (SiCRegionElement region in SiCRegionCollection.List)
                        {
                            if (region.NumericCode == regionCode)
                            {
                                versionInfo.m_sVersion = region.EnGBName;
                                break;
                            }
                        }
                    }

                    _aboutScreen.VersionGridItems.Add(new SiCAboutScreen.VersionInfoItem(
                        RemoveIgnoreString(versionInfo.m_sName),
                        RemoveIgnoreString(versionInfo.m_sVersion),
                        RemoveIgnoreString(versionInfo.m_sDescription),
                        RemoveIgnoreString(versionInfo.m_sIcon),
                        RemoveIgnoreString(versionInfo.m_sDate),
                        RemoveIgnoreString(versionInfo.m_sLanguage),
                        RemoveIgnoreString(versionInfo.m_sCopyright),
                        RemoveIgnoreString(versionInfo.m_sExtendedDetails),
                        RemoveIgnoreString(versionInfo.m_sPatents)));
                }

                _aboutScreen.VersionText = versionText;
                AutomationProperties.SetAutomationId(_aboutScreen, "SiCAboutScreenControl");
                LockContentLayerInstance.Children.Add(_aboutScreen);
                LockContentLayerInstance.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// A message box carrying a real error code (not blank, not an ignore placeholder and not
        /// "0") goes to the global error dialog. Others are shown on the UI thread, queued with
        /// BeginInvoke when called from another thread, so the caller does not wait for the box in
        /// that case.
        /// </summary>
        private void MessageDelegatesHandler_ShowMessageBox(object sender, ShowMessageBoxEventArgs e)
        {
            string errorCode = e.Data.sErrorCode;
            if (!string.IsNullOrWhiteSpace(errorCode) && !SiSStringTemplates.IsIgnore(errorCode) && errorCode != "0")
            {
                SiCGlobalExceptionHandler.ShowErrorMessageBox(this, e);
                return;
            }

            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    SiCMessageBoxWindow.Show(this, e.Data, e.PtrData, false, null);
                }));
                return;
            }

            SiCMessageBoxWindow.Show(this, e.Data, e.PtrData, false, null);
        }

        /// <summary>
        /// Shows the file dialog on the UI thread, queued when called from another thread. The
        /// touch refresh flag is set right afterwards, so in the queued case it is set before the
        /// dialog opens.
        /// </summary>
        private void MessageDelegatesHandler_ShowFileDialog(object sender, ShowFileDialogEventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    SiCFileDialog.ShowFileDialog(e.Data, e.PtrData);
                }));
            }
            else
            {
                SiCFileDialog.ShowFileDialog(e.Data, e.PtrData);
            }

            if (SiCTouchManager.Instance.IsTouchOptimizationEnabled)
            {
                SiCTouchManager.Instance.IsTouchPositionRefreshNeeded = true;
            }
        }

        /// <summary>
        /// Requests a new scene frame when the session is unlocked. It reads the _mainScene field
        /// instead of MainSceneInstance, whose getter throws while the scene is missing.
        /// </summary>
        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            if (e.Reason == SessionSwitchReason.SessionUnlock && _mainScene != null && _mainScene.IsSceneInited)
            {
                _mainScene.QueueUIFrame();
            }
        }

        /// <summary>
        /// Routes lock requests from the message handler into the UiLock property, whose change
        /// callback does the actual locking.
        /// </summary>
        private void MessageDelegatesHandler_LockInterface(object sender, LockInterfaceDataEventArgs e)
        {
            UiLock = e.Data;
        }

        /// <summary>
        /// Static handler that hands the requested sound type to the sound controller.
        /// </summary>
        private static void MessageDelegatesHandler_PlaySound(object sender, PlaySoundEventArgs e)
        {
            SiCSoundController.Instance.PlaySound(e.Data.eType, true);
        }

        /// <summary>
        /// Tab CanExecute: false while locked or when no subsystem is visible. The active tab's
        /// command stays executable even when disabled, and other level-1 commands follow Enabled.
        /// All tabs are blocked while the close case command is disabled, and commands of other
        /// types stay false.
        /// </summary>
        protected void OnActivateTabCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            if (!_isLocked)
            {
                if (e.Command.GetType() == typeof(SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>))
                {
                    if (SiCSubsystemManager.Instance.GetActiveTabCommand() == e.Command)
                    {
                        e.CanExecute = true;
                    }
                    else
                    {
                        e.CanExecute = ((SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>)e.Command).Enabled;
                    }
                }

                if (SiCWFLevel1States.Instance.VisibleSubsystem == ESubsystemMap.eSS_NONE)
                {
                    e.CanExecute = false;
                    return;
                }

                if (!WorkflowMessageMacros.Level1.SiCWFM1Tabs.CloseCaseActivate.Enabled)
                {
                    e.CanExecute = false;
                }
            }
        }

        /// <summary>
        /// Activates a tab; a request for the subsystem that is already active does nothing. With
        /// instant GUI feedback, the requested subsystem is set at once so the tab shows, and the
        /// action is posted from a pool thread after the configured delay. Without it, the action
        /// is posted immediately. Only an enabled level-1 workflow command is posted.
        /// </summary>
        protected void OnActivateTabExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var tabCommand = e.Command as SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>;
            ESubsystemMap subsystem = ESubsystemMap.eSS_NONE;
            if (tabCommand != null && tabCommand.Action != null)
            {
                EWorkflowMessageMapLevel1 action = tabCommand.Action.GetAction();
                subsystem = GetSubsystemMapFromWorkflowMessageMap(action);
                if (subsystem == SiCWFLevel1States.Instance.ActiveSubsystem)
                {
                    return;
                }
            }

            if (SiCConfigurationManager.Instance.IsInstantGuiFeedbackEnabled && subsystem != ESubsystemMap.eSS_NONE)
            {
                SiCWFLevel1States.Instance.RequestedSubsystem = subsystem;
            }

            if (e.Command.GetType() == typeof(SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>) && ((SiCCommandBase)e.Command).Enabled)
            {
                if (SiCConfigurationManager.Instance.IsInstantGuiFeedbackEnabled)
                {
                    // give the gui the chance to show the requested tab before the action is posted
                    System.Threading.ThreadPool.QueueUserWorkItem(notUsed =>
                    {
                        // The sleep runs on a pool thread so the UI can render the requested tab
                        // meanwhile, and the post returns to the UI thread at Input priority.
                        System.Threading.Thread.Sleep(SiCConfigurationManager.Instance.InstantGuiFeedbackDelay);
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            SiCAPIMessageManager.Instance.Post(((SiCCommandBase)e.Command).GetActionObject());
                        }), DispatcherPriority.Input);
                    });
                    return;
                }

                SiCAPIMessageManager.Instance.Post(((SiCCommandBase)e.Command).GetActionObject());
            }
        }

        /// <summary>
        /// Maps a tab activation action to its subsystem. Any other action gives eSS_NONE, for
        /// which OnActivateTabExecuted sets no requested subsystem.
        /// </summary>
        private ESubsystemMap GetSubsystemMapFromWorkflowMessageMap(EWorkflowMessageMapLevel1 workflowMessage)
        {
            ESubsystemMap subsystem = ESubsystemMap.eSS_NONE;
            switch (workflowMessage)
            {
                case EWorkflowMessageMapLevel1.eWFA_1_ABOUTCASE_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_ABOUTCASE;
                    break;
                case EWorkflowMessageMapLevel1.eWFA_1_ACQUISITION_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_ACQUISITION;
                    break;
                case EWorkflowMessageMapLevel1.eWFA_1_ADMINISTRATION_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_ADMINISTRATION;
                    break;
                case EWorkflowMessageMapLevel1.eWFA_1_CLOSECASE_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_CLOSECASE;
                    break;
                case EWorkflowMessageMapLevel1.eWFA_1_CONFIGURATION_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_CONFIGURATION;
                    break;
                case EWorkflowMessageMapLevel1.eWFA_1_MODEL_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_MODEL;
                    break;
                case EWorkflowMessageMapLevel1.eWFA_1_MANUFACTURE_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_MANUFACTURE;
                    break;
                case EWorkflowMessageMapLevel1.eWFA_1_CAM_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_CAM;
                    break;
                case EWorkflowMessageMapLevel1.eWFA_1_PLUGINS_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_PLUGINS;
                    break;
                case EWorkflowMessageMapLevel1.eWFA_1_DESIGN_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_DESIGN;
                    break;
                case EWorkflowMessageMapLevel1.eWFA_1_ANALYSIS_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_ANALYSIS;
                    break;
                case EWorkflowMessageMapLevel1.eWFA_1_PLANNING_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_PLANNING;
                    break;
                case EWorkflowMessageMapLevel1.eWFA_1_EXPORT_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_EXPORT;
                    break;
                case EWorkflowMessageMapLevel1.eWFA_1_PORTAL_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_PORTAL;
                    break;
                case EWorkflowMessageMapLevel1.eWFA_1_HUB_ACTIVATE:
                    subsystem = ESubsystemMap.eSS_HUB;
                    break;
            }
            return subsystem;
        }

        /// <summary>
        /// Dispatches bound workflow commands. Level-1 commands are logged when the analytics
        /// dictionary knows their action. Save, save active, close case, close job and add job post
        /// dedicated messages and return. Acquisition window commands for the listed elements are
        /// only marked handled, and administration create, import and open post dedicated messages.
        /// Everything else derived from SiCCommandBase posts its own action object when enabled.
        /// </summary>
        protected virtual void OnActionExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command.GetType() == typeof(SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>))
            {
                EWorkflowMessageMapLevel1 action = ((SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>)e.Command).Action.GetAction();
                string menuItem;
                if (SiCAnalyticsLoggingHelperDictionaries.DictEWMML1ToString.TryGetValue(action, out menuItem))
                {
                    GenerateLogCapsule(menuItem);
                }

                switch (action)
                {
                    case EWorkflowMessageMapLevel1.eWFA_1_SAVE:
                        SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionSaveLevel1(false));
                        e.Handled = true;
                        return;
                    case EWorkflowMessageMapLevel1.eWFA_1_SAVE_ACTIVE:
                        SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionSaveLevel1(true));
                        e.Handled = true;
                        return;
                    case EWorkflowMessageMapLevel1.eWFA_1_CLOSECASE_ACTIVATE:
                        SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionCaseCloseLevel2(false));
                        e.Handled = true;
                        return;
                    case EWorkflowMessageMapLevel1.eWFA_1_CLOSE_ACTIVE_JOB:
                        SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionCaseCloseLevel2(true));
                        e.Handled = true;
                        return;
                    case EWorkflowMessageMapLevel1.eWFA_1_ADD_JOB:
                        SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionCaseCreateLevel2());
                        e.Handled = true;
                        return;
                }
            }

            if (e.Command.GetType() == typeof(SiCWFMCommand<SiCAPIMessageGUIEnableWindowCAILevel2>))
            {
                switch (((SiCWFMCommand<SiCAPIMessageGUIEnableWindowCAILevel2>)e.Command).Action.GetElement())
                {
                    case EWorkflowMessageMapLevel2Acquisition.eWFA_2_ACQUISITION_UPPERJAW:
                    case EWorkflowMessageMapLevel2Acquisition.eWFA_2_ACQUISITION_LOWERJAW:
                    case EWorkflowMessageMapLevel2Acquisition.eWFA_2_ACQUISITION_BUCCAL:
                    case EWorkflowMessageMapLevel2Acquisition.eWFA_2_ACQUISITION_BIOCOPY_UPPERJAW:
                    case EWorkflowMessageMapLevel2Acquisition.eWFA_2_ACQUISITION_BIOCOPY_LOWERJAW:
                    case EWorkflowMessageMapLevel2Acquisition.eWFA_2_ACQUISITION_ANTAGONIST:
                    case EWorkflowMessageMapLevel2Acquisition.eWFA_2_ACQUISITION_PREPARATION:
                    case EWorkflowMessageMapLevel2Acquisition.eWFA_2_ACQUISITION_SCANBODY:
                    case EWorkflowMessageMapLevel2Acquisition.eWFA_2_ACQUISITION_GINGIVA:
                    case EWorkflowMessageMapLevel2Acquisition.eWFA_2_ACQUISITION_EXTRA:
                        e.Handled = true;
                        return;
                }
            }

            if (e.Command.GetType() == typeof(SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2>))
            {
                EWorkflowMessageMapLevel2Administration element = ((SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2>)e.Command).Action.GetElement();
                string menuItem;
                if (SiCAnalyticsLoggingHelperDictionaries.DictEWMML2AToString.TryGetValue(element, out menuItem))
                {
                    GenerateLogCapsule(menuItem);
                }

                switch (element)
                {
                    case EWorkflowMessageMapLevel2Administration.eWFA_2_ADMINISTRATION_CREATECASE:
                        SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionCaseCreateLevel2());
                        e.Handled = true;
                        return;
                    case EWorkflowMessageMapLevel2Administration.eWFA_2_ADMINISTRATION_IMPORTCASE:
                        SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionCaseImportLevel2());
                        e.Handled = true;
                        return;
                    case EWorkflowMessageMapLevel2Administration.eWFA_2_ADMINISTRATION_OPENCASE:
                        SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionCaseOpenLevel2());
                        e.Handled = true;
                        return;
                }
            }

            // IsSubclassOf excludes SiCCommandBase itself. Level-1 commands not handled above fall
            // through to this generic post.
            if (e.Command.GetType().IsSubclassOf(typeof(SiCCommandBase)) && ((SiCCommandBase)e.Command).Enabled)
            {
                object actionObject = ((SiCCommandBase)e.Command).GetActionObject();
                SiCAPIMessageManager.Instance.Post(actionObject);

                var workflowCommand = e.Command as SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>;
                if (workflowCommand != null)
                {
                    // The license manager action additionally logs whether an action object was
                    // produced, as "successfully" or "failed".
                    if (workflowCommand.Action?.GetAction() == EWorkflowMessageMapLevel1.eWFA_1_LICENSEMANAGEMENT_ACTIVATE)
                    {
                        SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "license_manager",
                            new { language = SiCLanguageManager.CurrentCulture.Name, result = actionObject != null ? "successfully" : "failed" });
                    }
                }
            }
        }

        /// <summary>
        /// Returns false while the keyboard manager is locked. Otherwise each listed command type
        /// reports its own Enabled flag, and command types not listed stay non-executable.
        /// </summary>
        protected virtual void OnActionCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            if (SiCKeyboardManager.Instance.IsLocked)
            {
                return;
            }

            Type commandType = e.Command.GetType();
            if (commandType == typeof(SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>))
            {
                e.CanExecute = ((SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>)e.Command).Enabled;
            }
            else if (commandType == typeof(SiCWFMCommand<SiCAPIMessageGUIEnableWindowLevel1>))
            {
                e.CanExecute = ((SiCWFMCommand<SiCAPIMessageGUIEnableWindowLevel1>)e.Command).Enabled;
            }
            else if (commandType == typeof(SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2>))
            {
                e.CanExecute = ((SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2>)e.Command).Enabled;
            }
            else if (commandType == typeof(SiCWFMCommand<SiCAPIMessageGUIEnableWindowCAILevel2>))
            {
                e.CanExecute = ((SiCWFMCommand<SiCAPIMessageGUIEnableWindowCAILevel2>)e.Command).Enabled;
            }
            else if (commandType == typeof(SiCWFMCommand<SiCAPIMessageGUIEnableWindowCAMLevel2>))
            {
                e.CanExecute = ((SiCWFMCommand<SiCAPIMessageGUIEnableWindowCAMLevel2>)e.Command).Enabled;
            }
            else if (commandType == typeof(SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>))
            {
                e.CanExecute = ((SiCWFMCommand<SiCAPIMessageWFASelectionListLevel2>)e.Command).Enabled;
            }
            else if (commandType == typeof(SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3>))
            {
                e.CanExecute = ((SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3>)e.Command).Enabled;
            }
            else if (commandType == typeof(SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>))
            {
                e.CanExecute = ((SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>)e.Command).Enabled;
            }
        }

        protected void OnCanToggleForegroundLayer(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = SiCNavigation.ToggleForegroundLayer.Enabled;
        }

        protected void OnToggleForegroundLayer(object sender, ExecutedRoutedEventArgs e)
        {
        }

        protected void OnCanToggleBackgroundLayer(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = SiCNavigation.ToggleBackgroundLayer.Enabled;
        }

        protected void OnToggleBackgroundLayer(object sender, ExecutedRoutedEventArgs e)
        {
        }

        protected void OnCanToggleContentLayer(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = SiCNavigation.ToggleContentLayer.Enabled;
        }

        protected void OnToggleContentLayer(object sender, ExecutedRoutedEventArgs e)
        {
        }

        protected void OnCanToggleFullscreen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = SiCNavigation.ToggleFullscreen.Enabled;
        }

        protected void OnCanMinimize(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = SiCNavigation.Minimize.Enabled;
        }

        /// <summary>
        /// Only a SiCMinimizeCommand minimises the window; other commands routed here are ignored.
        /// </summary>
        protected virtual void OnMinimize(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command is SiCMinimizeCommand)
            {
                WindowState = WindowState.Minimized;
            }
        }

        /// <summary>
        /// Toggles between borderless fullscreen and a resizable framed window. Leaving fullscreen
        /// restores the state saved by SetWindowPositionFullscreen, and entering goes through that
        /// method. The analytics value is "enabled" when window mode is entered and "disabled" when
        /// fullscreen is entered.
        /// </summary>
        protected virtual void OnToggleFullscreen(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command is SiCToggleFullscreenCommand)
            {
                bool windowMode;
                if (WindowStyle == WindowStyle.None)
                {
                    WindowStyle = WindowStyle.SingleBorderWindow;
                    ResizeMode = ResizeMode.CanResize;
                    if (WindowState != _lastWindowState)
                    {
                        WindowState = _lastWindowState;
                    }
                    windowMode = true;
                }
                else
                {
                    SetWindowPositionFullscreen();
                    windowMode = false;
                }

                SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "gui", "window_mode", new { state = windowMode ? "enabled" : "disabled" });
            }
        }

        protected void OnCanToggleDisplayOptions(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = SiCNavigation.ToggleDisplayOptions.Enabled;
        }

        protected void OnToggleDisplayOptions(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Also requires the performance probe to be enabled.
        /// </summary>
        protected void OnCanToggleDisplayFps(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = SiCNavigation.ToggleDisplayFps.Enabled && SiCAPIPerformanceProbe.IsPerformanceProbeEnabled;
        }

        /// <summary>
        /// Flips the scene's frame rate display; MainSceneInstance throws first if the scene is
        /// missing.
        /// </summary>
        protected void OnToggleDisplayFps(object sender, ExecutedRoutedEventArgs e)
        {
            if (MainSceneInstance != null)
            {
                MainSceneInstance.DisplayFps = !MainSceneInstance.DisplayFps;
            }
            else
            {
                throw new ApplicationException(string.Format("{0}-Object instance MainScene not found !", nameof(SiCD3DISceneControl)));
            }
        }

        protected void OnCanToggleRessource(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = SiCNavigation.ToggleRessource.Enabled;
        }

        /// <summary>
        /// Toggles the display culture that shows resource keys. It does nothing unless a specific
        /// library file exists in the current working directory, because FileInfo resolves the
        /// relative name there. Entering stores the current culture and enables the right-click
        /// image path tooltip. Leaving removes the tooltip and restores the stored culture, or
        /// en-US when none was stored, for example when the application started in that culture.
        /// </summary>
        protected void OnToggleRessource(object sender, ExecutedRoutedEventArgs e)
        {
            if (!new FileInfo("transwil.dll").Exists)
            {
                return;
            }

            if (!SiCLanguageManager.CurrentCulture.Name.Equals("ky-KG"))
            {
                // switch to the culture that shows the resource keys
                _previousCulture = SiCLanguageManager.CurrentCulture;
                SiCLanguageManager.CurrentCulture = new CultureInfo("ky-KG");
                this.PreviewMouseRightButtonDown += ActivateImagePathTooltipOnRightButtonDown;
                return;
            }

            this.PreviewMouseRightButtonDown -= ActivateImagePathTooltipOnRightButtonDown;
            if (_previousCulture != null)
            {
                SiCLanguageManager.CurrentCulture = _previousCulture;
                return;
            }
            SiCLanguageManager.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
        }

        /// <summary>
        /// Handles a crossed memory limit only while the window is active and visible and the
        /// monitor is running. Validation of that property is disabled first, so each property
        /// warns once. The message is always logged as a warning; for the product IDs listed below
        /// nothing more happens, otherwise the box is shown unless a Lua script is running.
        /// </summary>
        private void SiCSystemInformationManager_LimitReached(object sender, SiCSystemInformationLimitReachedEventArgs args)
        {
            if (!IsActive || !IsVisible)
            {
                return;
            }

            if (!SiCSystemInformationManager.HasInstance() || !SiCSystemInformationManager.Instance.IsStarted())
            {
                return;
            }

            SiCSystemInformationManager.Instance.DisableLimitValidation(args.property);

            SiSMessageBoxData messageBoxData = new SiSMessageBoxData();
            string limitText;
            switch (args.limitType)
            {
                case SiCSystemInformationLimitReachedEventArgs.LimitType.LowerLimit:
                    limitText = SiCLanguageManager.TranslateString("IDS_LowerLimit", "");
                    break;
                case SiCSystemInformationLimitReachedEventArgs.LimitType.NoLimit:
                    limitText = SiCLanguageManager.TranslateString("IDS_Limit", "");
                    break;
                case SiCSystemInformationLimitReachedEventArgs.LimitType.UpperLimit:
                    limitText = SiCLanguageManager.TranslateString("IDS_UpperLimit", "");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            messageBoxData.sCaption = SiCLanguageManager.TranslateString("IDS_LimitReachedCaption", "");
            messageBoxData.sText = SiCLanguageManager.TranslateString("IDS_LimitReachedText", "");
            messageBoxData.sText = messageBoxData.sText + Environment.NewLine + Environment.NewLine;
            // Example: limitText "L", limitValue 400, property PhysicalAvailable, value 350 and
            // unit "u" give "(L = 400u: PhysicalAvailable = 350u)".
            messageBoxData.sText += string.Format("({0} = {1}{4}: {2} = {3}{4})", limitText, args.limitValue, args.property, args.value, args.unit);

            SiCLogger.LogWithLoggerName(SiELogLevel.Warn, SiCLogger.ProductLoggerName,
                string.Format("{0} - {1}", messageBoxData.sCaption, messageBoxData.sText).Replace(Environment.NewLine, " "), null, null, 0);

            EProduct product = SiCApplicationInformationManager.Instance.Product;
            if (product == EProduct.eP_INLAB || product == EProduct.eP_INLAB_CAM || product == EProduct.eP_CEREC
                || product == EProduct.eP_CEREC_ORTHO || product == EProduct.eP_CEREC_ORTHO_SW)
            {
                return;
            }

            if (!_isLuaRun)
            {
                SiCMessageBoxWindow.Show(this, messageBoxData, IntPtr.Zero, false, null);
            }
        }

        /// <summary>
        /// Applies a lock or unlock request. Locking marks the window locked and notifies
        /// listeners. If the content and scene still receive input, it takes hit testing away from
        /// them and shows the lock layer. Depending on the request flags, it then disables content
        /// and transformations, sets the wait cursor, shows the lock animation while hiding side
        /// panels, locks the keyboard and records the thread ID. Unlocking is described below.
        /// </summary>
        protected virtual void OnUiLockChanged(object sender, SiCUiLockChangedEventArgs e)
        {
            if (e.IsLocked())
            {
                _isLocked = true;
                NotifyWaitTimeActivityChanged?.Invoke(true);

                if (MainContentLayerInstance.IsHitTestVisible)
                {
                    MainContentLayerInstance.IsHitTestVisible = false;
                    if (MainSceneInstance != null)
                    {
                        MainSceneInstance.IsHitTestVisible = false;
                    }
                    else
                    {
                        throw new ApplicationException(string.Format("{0}-Object instance MainScene not found !", nameof(SiCD3DISceneControl)));
                    }
                    LockContentLayerInstance.Visibility = Visibility.Visible;
                }

                if (!e.IsVisualisationDisabled())
                {
                    MainContentLayerInstance.IsEnabled = false;
                    SiCUITransformationManager.Instance.LockTransformation = true;
                }

                if (!e.IsWaitCursorHidden())
                {
                    SiCCursorManager.OverrideCursor(Cursors.Wait, false, e.Data);
                }

                if (!e.IsAnimationHidden())
                {
                    SiCSidePanelManager.Instance.HideSidePanels();
                    IsLockProgressShown = true;
                    if (LockLoopControl != null)
                    {
                        LockLoopControl.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    IsLockProgressShown = false;
                    if (LockLoopControl != null)
                    {
                        LockLoopControl.Visibility = Visibility.Collapsed;
                    }
                }

                if (SiCKeyboardManager.Instance != null)
                {
                    SiCKeyboardManager.Instance.SetKeyboardLock(this, true);
                }

                // Records the requesting thread, so the matching unlock removes it again.
                if (e.Data != null)
                {
                    AddThreadId(e.Data.uiThreadID);
                }
            }
            else
            {
                // Unlocking notifies listeners and calls Unlock. While the cursor manager's delay
                // timer runs, Unlock is called only when removing this thread's delay data
                // succeeds. A forced unlock stops the timer and clears all delay data first, so it
                // always reaches Unlock.
                NotifyWaitTimeActivityChanged?.Invoke(false);

                if (e.IsForced() && SiCCursorManager.Timer != null)
                {
                    SiCCursorManager.StopTimer();
                    SiCDelayTimeHelper.ClearDelayTimeData();
                }

                if (SiCCursorManager.Timer != null)
                {
                    if (SiCCursorManager.RemoveDelayTimeData(e.Data.uiThreadID))
                    {
                        Unlock(!e.IsWaitCursorHidden());
                    }
                }
                else
                {
                    Unlock(!e.IsWaitCursorHidden());
                }

                if (e.Data != null)
                {
                    RemoveThreadId(e.Data.uiThreadID);
                }
            }

            e.Handled = true;
        }

        //! window message hook of the main window
        protected static IntPtr MainWindow_WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Static hook added in OnSourceInitialized. It acts on Application.Current.MainWindow,
            // which must be a SiCCommonMainWindow. Messages it does not mark handled continue to
            // WPF. It returns zero except for WM_DEVICECHANGE, whose result comes from the device
            // change manager and skips the checks after the switch.
            SiCCommonMainWindow mainWnd = (SiCCommonMainWindow)Application.Current.MainWindow;

            switch (msg)
            {
                case (int)WIN32.WM_CLOSE:
                    // Only a close message with exactly this lParam value is turned into a
                    // synchronous quit request and swallowed; any other WM_CLOSE continues to the
                    // normal window close.
                    if (lParam.ToInt32() == 22646)
                    {
                        EWorkflowMessageMapLevel1 act = EWorkflowMessageMapLevel1.eWFA_1_QUIT_REQUEST;
                        SiCAPIMessageWorkflowActionLevel1 msg1 = new SiCAPIMessageWorkflowActionLevel1(act);
                        SiCAPIMessageManager.Instance.Send(msg1);
                        handled = true;
                    }
                    break;
                case (int)WIN32.WM_SYSCOMMAND:
                    // The command value is masked with SC_PARAMETERS before the comparison; Win32
                    // documents that the low four bits are used internally. A maximize request
                    // from the caption or system menu then becomes borderless fullscreen instead
                    // of a normal maximize.
                    int command = wParam.ToInt32() & (int)Consts.WIN32.SC_PARAMETERS;

                    if (command == (int)WIN32.SC_MAXIMIZE)
                    {
                        mainWnd.SetWindowPositionFullscreen();
                        handled = true;
                    }
                    break;
                case (int)WIN32.WM_DEVICECHANGE:
                    {
                        IntPtr retValue = SiCDeviceChangeManager.Instance.ProcessDeviceChangeWindowMessage(wParam, lParam, ref handled);
                        return retValue;
                    }
                case (int)WIN32.WM_INPUT:
                    // Raw input is evaluated only while HID data evaluation is active; a disabled
                    // lock activation layer adds the touch-locked flag.
                    if (SiCAPIHIDDeviceManager.Instance.IsDataEvaluationActive())
                    {
                        SiEHIDDeviceFlags flags = 0;
                        if (!mainWnd.LockActivationLayerInstance.IsEnabled)
                        {
                            flags |= SiEHIDDeviceFlags.eHDF_TouchLocked;
                        }
                        int deviceFlags = (int) flags;
                        handled = SiCAPIHIDDeviceManager.Instance.OnRawInput(wParam, lParam, (uint)deviceFlags);
                    }
                    break;
                case (int)WIN32.WM_TOUCH:
                    // Touch messages go to OnTouchMessage, whose result decides whether WPF treats
                    // the message as handled.
                    if (_this.MainSceneInstance != null)
                    {
                        handled = mainWnd.OnTouchMessage(wParam, lParam);
                    }
                    break;
                case (int)WIN32.WM_SETCURSOR:
                    break;
                case (int)WIN32.WM_GETMINMAXINFO:
                    break;
            }

            // Spaceball messages are passed on to the scene when it has spaceball input active,
            // without being marked handled.
            if (msg == (int)WIN32.WM_SPACEBALL && mainWnd.MainSceneInstance != null && SiCAPIUserInterfaceManager.Instance.IsSpaceballActive(mainWnd.MainSceneInstance.D3DImageScene))
            {
                SiCAPIUserInterfaceManager.Instance.DispatchPostMessage(mainWnd.MainSceneInstance.D3DImageScene, msg, wParam, lParam);
            }

            if (msg == (int)WIN32.WM_CADCAM_WORKFLOW)
            {
                int mode = wParam.ToInt32();
                int action = lParam.ToInt32();
                // Only this mode and action are accepted from the workflow message, and they are
                // posted asynchronously; other values are ignored.
                if (mode == 1 && action == (int)EWorkflowMessageMapLevel1.eWFA_1_ONETOUCH_DENTIST_LINK) // 390
                {
                    EWorkflowMessageMapLevel1 act = (EWorkflowMessageMapLevel1)action;
                    SiCAPIMessageWorkflowActionLevel1 msg1 = new SiCAPIMessageWorkflowActionLevel1(act);
                    SiCAPIMessageManager.Instance.Post(msg1);
                }
            }

            return IntPtr.Zero;
        }

        //! helper method to parse information of inside of message vor TouchMessage notification
        bool OnTouchMessage(IntPtr wParam, IntPtr lParam)
        {
            // get information in lparam
            bool eventConsumed = false;
            // Processes WM_TOUCH. Each point is converted from hundredths of a screen pixel to
            // window coordinates, and the primary DOWN decides whether the gesture started on the
            // GUI. Every point is handed to its SiCMessageTouchDevice. When the message is also
            // meant for the scene, it is posted to the 3D scene with its original parameters.
            bool allTouchPointsMouseSimulated = false;
            bool hasPrimaryTouch = false;

            // The low word of wParam is the number of touch points; for example, a wParam of 2
            // gives two TouchInput entries to fill.
            int fingerCount = wParam.ToInt32() & 0xFFFF;
            var values = new Win32Helper.Types.TouchInput[fingerCount];
            if (MainContentLayerInstance != null)
            {
                int dinfoSize = Marshal.SizeOf(new Win32Helper.Types.TouchInput());
                if (Win32Helper.GetTouchInputInfo(lParam, fingerCount, values, dinfoSize))
                {
                    // first pass. check if we have a primary touch on background
                    for (int i = 0; i < fingerCount; ++i)
                    {
                        if (values[i].dwFlags.HasFlag(Win32Helper.Types.TouchEventFlag.PRIMARY))
                        {
                            hasPrimaryTouch = true;
                        }
                    }

                    // second pass. performing on thread information
                    for (int i = 0; i < fingerCount; ++i)
                    {
                        Win32Helper.Types.TouchInput touch = values[i];
                        // TOUCHINPUT coordinates are hundredths of a physical screen pixel, so x =
                        // 123450 becomes 1234.5 before PointFromScreen maps it into window
                        // coordinates.
                        Point screenPosition = PointFromScreen(new Point(touch.x * 0.01, touch.y * 0.01));

                        // After the loop, this holds the position of the last point in the
                        // message.
                        _lastTouchPosition = screenPosition;

                        bool primaryTouchDown = touch.dwFlags.HasFlag(Win32Helper.Types.TouchEventFlag.PRIMARY) && touch.dwFlags.HasFlag(Win32Helper.Types.TouchEventFlag.DOWN);
                        if (primaryTouchDown)
                        {
                            // The point counts as on the GUI when the topmost hit element is not
                            // the scene's image content.
                            _isPrimaryTouchOnGUI = InputHitTest(screenPosition) != MainSceneInstance.ImageContent;
                        }

                        // The raw message is also forwarded to the 3D scene when there is no
                        // primary touch, when the primary touch of the gesture went down on the
                        // scene image, or when more than one finger is down. Single-finger touches
                        // on the GUI stay with WPF only.
                        if (!hasPrimaryTouch || !_isPrimaryTouchOnGUI || fingerCount > 1)
                        {
                            // Example: a single finger pressed on a button keeps the message in
                            // WPF, and its handle is closed below. Two fingers, or one starting on
                            // the scene image, set this flag, and the message is forwarded.
                            allTouchPointsMouseSimulated = true;
                        }

                        SiCMessageTouchDevice device = SiCMessageTouchDevice.GetDeviceById(touch.dwID);
                        if (device != null)
                        {
                            device.HandleTouch(touch.dwFlags, screenPosition, this);
                        }
                    }

                    if (allTouchPointsMouseSimulated)
                    {
                        if (MainSceneInstance != null)
                        {
                            SiCAPIUserInterfaceManager.Instance.DispatchPostMessage(_this.MainSceneInstance.D3DImageScene, (int)WIN32.WM_TOUCH, wParam, lParam);
                        }
                        else
                        {
                            throw new ApplicationException(string.Format("{0}-Object instance MainScene not found !", nameof(SiCD3DISceneControl)));
                        }
                    }

                    eventConsumed = true;
                    // The touch input handle is closed here only when the message is not
                    // forwarded. A forwarded message is posted asynchronously, so the handle stays
                    // open for the scene. When GetTouchInputInfo fails, the handle is left open
                    // and the message is reported as not consumed.
                    if (!allTouchPointsMouseSimulated)
                    {
                        Win32Helper.CloseTouchInputHandle(lParam);
                    }
                }
            }
            else if (MainSceneInstance != null)
            {
                SiCAPIUserInterfaceManager.Instance.DispatchPostMessage(_this.MainSceneInstance.D3DImageScene, (int)WIN32.WM_TOUCH, wParam, lParam);
                eventConsumed = true;
            }
            else
            {
                throw new ApplicationException(string.Format("{0}-Object instance MainScene not found !", nameof(SiCD3DISceneControl)));
            }

            return eventConsumed;
        }

        private static void ActivateImagePathTooltipOnRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Check for targeted visual to avoid exception in HitTest
            if (e.OriginalSource as Visual != null && e.OriginalSource as IInputElement != null)
            {
                var ptRoot = e.GetPosition(e.OriginalSource as IInputElement);
                var hitTestResult = VisualTreeHelper.HitTest(e.OriginalSource as Visual, ptRoot);
                DependencyObject dep = hitTestResult == null ? null : hitTestResult.VisualHit;

                // Shares mouseoverElement with the mouse-over test, so clicking the same element
                // twice does not create a second tooltip.
                if (mouseoverElement != dep)
                {
                    mouseoverElement = dep;

                    if (dep != null)
                    {
                        // Handle Image element type for tooltip
                        var img = dep as Image;

                        // Handle Rectangle element type for tooltip
                        var rect = dep as System.Windows.Shapes.Rectangle;

                        if (img != null)
                        {
                            var newToolTip = new SiCToolTip();
                            var imageSourceString = string.Empty;
                            if (img.Source != null)
                            {
                                imageSourceString = img.Source.ToString();
                                imageSourceString = imageSourceString.Replace(";component", "");
                                imageSourceString = imageSourceString.Replace("pack://application:,,,", "");
                            }
                            newToolTip.Content = imageSourceString;
                            newToolTip.MaxWidth = 1000;
                            newToolTip.StaysOpen = true;
                            newToolTip.PlacementTarget = img;
                            newToolTip.IsOpen = true;

                            img.ToolTip = newToolTip;
                            ToolTipService.SetShowDuration(img , 3000);
                            ToolTipService.SetShowOnDisabled(img, true);
                        }
                        else if (rect != null)
                        {
                            var newToolTip = new SiCToolTip();
                            var fillBrushBase = rect.Fill;
                            if (fillBrushBase != null)
                            {
                                var fillImageBrush = fillBrushBase as ImageBrush;
                                if (fillImageBrush != null)
                                {
                                    var imageSourceString = string.Empty;
                                    if (fillImageBrush.ImageSource != null)
                                    {
                                        imageSourceString = fillImageBrush.ImageSource.ToString();
                                        imageSourceString = imageSourceString.Replace(";component", "");
                                        imageSourceString = imageSourceString.Replace("pack://application:,,,", "");
                                    }
                                    newToolTip.Content = imageSourceString;
                                    newToolTip.MaxWidth = 1000;
                                    newToolTip.StaysOpen = true;
                                    newToolTip.PlacementTarget = rect;
                                    newToolTip.IsOpen = true;

                                    rect.ToolTip = newToolTip;
                                    ToolTipService.SetShowDuration(rect, 3000);
                                    ToolTipService.SetShowOnDisabled(rect, true);
                                }
                            }
                        }
                        // To display resource for text blocks get the binding expression first:
                        // Then get the binding expression path e.g. "UI[WorkflowTabPanelSelectedStartPosition].ResourcesInstance.Logo_Inlab_d"
                        // From the binding extension can be retrieved "ResourceString" and "ResourceIdentifierKey":
                        else if (dep is TextBlock)
                        {
                            var bindingExpression = BindingOperations.GetBindingExpression((TextBlock) dep, TextBlock.TextProperty);
                            if (bindingExpression != null)
                            {
                                var bindingExpressionString = bindingExpression.ParentBinding.Path.Path;
                            }
                            var bindingExtension = LocExtension.GetBoundExtension(dep, "Text");
                            if (bindingExtension != null)
                            {
                                var translatedResourceString = bindingExtension.Key;
                                var resourceKeyString = bindingExtension.ResourceIdentifierKey;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Notifies subscribers of each mouse press with the current subsystem, then closes all
        /// visible feature hints.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            NotifyMouseClick_Event?.Invoke(SiCSubsystemManager.Instance.CurrentSubSystem);
            base.OnMouseDown(e);

            SiCFeatureHintManager.Instance.CloseAllVisibleHints();
        }

        /// <summary>
        /// While the touch keyboard is visible, pads the bottom of the window by its height so the
        /// content is laid out above it, and brings the focused element into view. Hiding the
        /// keyboard resets the padding to 0. Padding is written only when it actually changes,
        /// which avoids needless layout passes.
        /// </summary>
        protected virtual void OnIsTouchKeyboardVisibleChanged(object sender, EventArgs e)
        {
            SiCTouchKeyboardManager tkv = sender as SiCTouchKeyboardManager;
            if (tkv != null)
            {
                bool visible = tkv.IsTouchKeyboardVisible;
                if (visible)
                {
                    Thickness p = this.Padding;
                    if (p.Bottom != tkv.TouchKeyboardHeight)
                    {
                        p.Bottom = tkv.TouchKeyboardHeight;
                        this.Padding = p;
                    }
                    (Keyboard.FocusedElement as FrameworkElement)?.BringIntoView();
                }
                else
                {
                    Thickness p = this.Padding;
                    if (p.Bottom != 0)
                    {
                        p.Bottom = 0;
                        this.Padding = p;
                    }
                }
            }
        }
        #endregion
    }
}
