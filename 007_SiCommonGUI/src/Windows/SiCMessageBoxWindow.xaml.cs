/*
 * Modal message box window driven by the static Show method, which first posts a close message to
 * every top-level window of this process, such as splash screens. Show then either answers from a
 * remembered result or builds the window and runs it as a dialog. The box centers on its owner
 * when the owner's client area lies fully inside a screen and the owner is visible; otherwise it
 * centers on the screen with its own icon. A native window hook blocks closing when the hosted
 * control forbids ESC, and it forwards raw touch input. Afterwards the result is written back into
 * the shared data and confirmed through SiCAPIMessageGUIShowMessageBox.Confirm.
 */
using Evvovik.Logging;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Consts;
using SiCommonGUI.Controls;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.CustomControls;
using FenraNo.Diagnostics;
using FenraNo.Manager;
using FenraNo.Themes;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Threading;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Support.WorkflowMessage.Level1.SiCWFM1Bundles;
using FenraNo.Touch;
using Application = System.Windows.Application;
using Screen = System.Windows.Forms.Screen;

namespace SiCommonGUI.Windows
{
	/// <summary>
	/// Interaction logic for SiCMessageBoxWindow.xaml
	/// </summary>
	public partial class SiCMessageBoxWindow : Window
	{
		public const int WM_USER = 0x400;
		public const int WM_SPLASH_SCREEN_NOTIFY = 0x857;
	  /// <summary>
	  /// Posted by CloseSplashScreen_NotifyAllProcessWindows to each window owned by this process.
	  /// </summary>
	  public const int WM_SPLASH_SCREEN_CLOSE = 0x858;

		/// <summary>
		/// Icon used only when the message box is centered on the screen; an empty string skips
		/// setting it.
		/// </summary>
		public static string taskBarIconUri = "pack://application:,,,/Resources/Application.ico";
		private bool _isException;
		/// <summary>
		/// Set just before the control's result closes the window, so the hook lets that WM_CLOSE
		/// through even when ESC closing is disabled.
		/// </summary>
		private bool _closeByResult;

	  protected IntPtr ptrData = IntPtr.Zero;
	  protected SiSMessageBoxData data;

	  /// <summary>
	  /// A null owner falls back to the application's main window; if assigning either one throws,
	  /// the error is swallowed and Owner stays null, which Show then treats as no visible owner.
	  /// </summary>
	  protected SiCMessageBoxWindow(Window owner, SiSMessageBoxData data, IntPtr ptrData)
	  {
	    this.data = data;
	    this.ptrData = ptrData;

      Owner = null;
	    if (owner == null)
	    {
	      try
	      {
	        Owner = Application.Current.MainWindow;
	      }
	      catch (Exception)
	      {
	      }
	    }
	    else
	    {
	      try
	      {
	        Owner = owner;
	      }
	      catch (Exception)
	      {
	      }
	    }

	    InitializeComponent();
	  }

	  protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);

			HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
			if (source != null)
			{
				// The hook can only be added once the native window exists; OnClosing removes it
				// together with the touch registration.
				source.AddHook(HwndSourceHook);
				FenraNo.Helpers.SiCWin32Helper.RegisterTouch(source.Handle);
			}
		}

    protected IntPtr HwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// With ESC closing disabled, the system menu's close entry is disabled when the window
			// is shown, and WM_CLOSE is swallowed unless MessageBox_Result started the close.
			if (!MessageBox.CanCloseESC)
			{
        if (msg == 0x0018) // WM_SHOWWINDOW
				{
          // get the system menu
          IntPtr systemMenu = SiCWin32Helper.GetSystemMenu(hwnd, false);
          if (systemMenu != IntPtr.Zero)
					{
            // disable it
            SiCWin32Helper.EnableMenuItem(systemMenu, 0xF060, 1);
          }
        }
        else if (msg == (int)WIN32.WM_CLOSE && !_closeByResult)
				{
					handled = true;
        }
      }

		  // Touch is handled regardless of the ESC setting; handled reflects whether the touch
		  // device consumed the message, and the hook always returns zero.
		  if (msg == (int)WIN32.WM_TOUCH)
		  {
		    handled = SiCMessageTouchDevice.HandleTouchRaw(wParam, lParam, this);
		  }

			return IntPtr.Zero;
    }

    /// <summary>
    /// Enumeration callback that returns true so EnumWindows keeps visiting every top-level window.
    /// </summary>
    public static bool CloseSplashScreen_NotifyAllProcessWindows(IntPtr hWnd, UInt32 uiProcessID)
    {
      UInt32 processID;

      SiCWin32Helper.GetWindowThreadProcessId(hWnd, out processID);
      if (processID == uiProcessID)
      {
        SiCWin32Helper.PostMessage(hWnd, WM_SPLASH_SCREEN_CLOSE, 0, 0);
      }
      return (true);
    }

		public static void Show(Window owner, SiSMessageBoxData data, IntPtr ptrData = default(IntPtr), bool isException = false, string fullPathToScreenshot = null)
	  {
      SiCWin32Helper.EnumWindows(CloseSplashScreen_NotifyAllProcessWindows, SiCWin32Helper.GetCurrentProcessId());
      
	    Nullable<bool> res;

      // Only voice messages use remembered answers; 32000 marks "no answer", both in storage and
      // here.
      if (data.eFlags.HasFlag(EMessageBoxFlags.APIMESSAGE_FLAG_MSGBOX_WITH_VOICE))
      {
        // test if there is a remembered answer
        const int remembAnswerUndefined = 32000;
        int iRemembAnswer;
        // A reset request overwrites the stored answer with the marker, so the box is shown again.
        if (data.tsResetRememberedAnswers == true)
        {
          SiCMessageBoxRegistryManager.Instance.RememberAnswer(data, remembAnswerUndefined); // clear the remembered answer
          iRemembAnswer = remembAnswerUndefined;
        }
        else
        {
          iRemembAnswer = SiCMessageBoxRegistryManager.Instance.GetRememberedAnswer(data);
        }

        // if there is a remembered answer, return it...
        if (iRemembAnswer != remembAnswerUndefined)
        {
          try
          {
            data.eResult = (EMessageBoxResult)iRemembAnswer;
            SiCAPIMessageGUIShowMessageBox.Confirm(data, ptrData);
          }
          catch (Exception ex)
          {
            throw new ApplicationException("SiCAPIMessageGUIShowMessageBox.Confirm(Remembered Answer)", ex);
          }

          return;
        }
      }

      // create message box...
      SiCMessageBoxWindow w;
	    w = new SiCMessageBoxWindow(owner, data, ptrData);
	    w._isException = isException;

      if (isException && !String.IsNullOrWhiteSpace(fullPathToScreenshot))
      {
        // After rendering, a pool thread waits one second and then asks the dispatcher, at idle
        // priority, to take the screenshot of the exception box.
        w.ContentRendered += (s, e) => ThreadPool.QueueUserWorkItem((notUsed) =>
        {
          //Wait for 1 second to get the screenshot as preview image of the closing window
          System.Threading.Thread.Sleep(1000);
          w.Dispatcher.BeginInvoke(new Action(() => SiCGlobalExceptionHandler.CreateScreenshot(fullPathToScreenshot)), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        });
      }

      // show message box...
      bool isOwnerVisible = false;
	    if (w.Owner != null)
	    {
	      try
	      {
	        IntPtr hwnd = new WindowInteropHelper(w.Owner).Handle;

	        if (hwnd != IntPtr.Zero)
	        {
	          // The owner's client area in screen coordinates must lie strictly inside one screen;
	          // e.g. a left edge at 0 on a screen starting at 0 fails the test, and the box is
	          // then centered on the screen.
	          SiCWin32Helper.Types.RECT rect = SiCWin32Helper.GetClientRectScreenCoords(hwnd);
	          Rect wndRect = new Rect(rect.left, rect.top, rect.right - rect.left,
	            rect.bottom - rect.top);
	          bool isAnyScreenContained = false;
	          foreach (Screen screen in Screen.AllScreens)
	          {
	            if (wndRect.Left > screen.Bounds.Left &&
	                wndRect.Right < screen.Bounds.Right &&
	                wndRect.Top > screen.Bounds.Top &&
	                wndRect.Bottom < screen.Bounds.Bottom)
	            {
	              isAnyScreenContained = true;
	              break;
	            }
	          }

	          if (isAnyScreenContained == false)
	          {
	            // window is not layed out correctly inside any connected monitor, 
	            // don't set parent to precent ensuring the messagebox being visible
	            isOwnerVisible = false;
	          }
	          else
	          {
	            isOwnerVisible = w.Owner.IsVisible;
	          }
	        }
	      }
	      catch (Exception)
	      {
	      }
	    }

	    if (!isOwnerVisible)
	    {
	      // Without a usable owner, the box gets its own icon and, when requested, a taskbar
	      // button.
	      if (taskBarIconUri != "")
	      {
	        try
	        {
	          Uri imgIconUri = new Uri(taskBarIconUri, UriKind.RelativeOrAbsolute);
	          w.Icon = BitmapFrame.Create(imgIconUri);
	        }
	        catch
	        {
	          SiCLogger.Error(String.Format("Resource {0} not found, SiCMessageBoxWindow.Icon not set!", taskBarIconUri));
	        }
	      }
	      if (data.bIsVisibleInTaskbar)
	      {
	        w.ShowInTaskbar = true;
	      }
	      else
	      {
	        w.ShowInTaskbar = false;
	      }
	      w.WindowStartupLocation = WindowStartupLocation.CenterScreen;
	    }
	    else
	    {
	      w.WindowStartupLocation = WindowStartupLocation.CenterOwner;
	    }

	    try
	    {
	      res = null;
	      // The override cursor is disabled only while the dialog runs.
	      using (SiCCursorManager.DisableOverrideCursor())
	      {
	        res = w.ShowDialog();
	      }

	      // ShowDialog returns true only through MessageBox_Result, which sets DialogResult; ESC
	      // or any other close yields false, and the control's ESC result is reported instead.
	      if (res.HasValue && res.Value)
	      {
	        // result is OK
	        data.eResult = w.data.eResult;
	        data.aListTextData = w.data.aListTextData;
	        if (w.MessageBox.RememberAnswerIsChecked)
	        {
	          // The answer is stored only when the remember option is checked and the window
	          // closed through a result.
	          SiCMessageBoxRegistryManager.Instance.RememberAnswer(data, (int)data.eResult);
	        }
	      }
	      else
	      {
	        // result is not OK (e.g. ESC is pressed)        
	        data.eResult = w.MessageBox.ResultESC;
	      }
	    }
	    catch (Exception)
	    {
	      data.eResult = w.MessageBox.ResultESC;
	    }
	    finally
	    {
				// Runs even when ShowDialog threw: an exit message kills the current process;
				// otherwise main-scene rendering is re-enabled when bRenderAfterSuppression is
				// set.
				var mainWindow = Application.Current?.MainWindow as SiCCommonMainWindow;
	      if (data.bIsExitApplicationMessage)
	      {
	        System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
	        current.Kill();
	      }
	      else if (mainWindow != null &&
	               mainWindow.IsMainSceneInstanceNull == false &&
	               data.bRenderAfterSuppression)
	      {
	        mainWindow.MainSceneInstance.RenderingEnabled = true;
	      }
	    }

	    try
	    {
	      // Confirm failures are wrapped in an ApplicationException that names the call.
	      SiCAPIMessageGUIShowMessageBox.Confirm(data, ptrData);
	    }
	    catch (Exception ex)
	    {
	      throw new ApplicationException("SiCAPIMessageGUIShowMessageBox.Confirm", ex);
	    }
	  }

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Fills the hosted control from the data; the child windows hidden here are shown
			// again in OnClosed.
			MessageBox.Show(data, ptrData, _isException);
			SiCWindowService.HideAllChildWindows(this);
			Activate(); //Always set the focus on the messagebox and not on the main window as soon as the main window is activated (during showing the start up window)
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);

			// Cleanup runs only when the close is not cancelled, so a cancelled close keeps the
			// hook active.
			if (e.Cancel == false)
			{
				HwndSource source = PresentationSource.FromVisual(this) as HwndSource;

				if (source != null)
				{
					FenraNo.Helpers.SiCWin32Helper.UnregisterTouch(source.Handle);
					source.RemoveHook(HwndSourceHook);
				}
			}
		}

    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);

      SiCWindowService.UnhideAllChildWindows(this);
    }

    private void MessageBox_Result(object sender, RoutedEventArgs e)
		{
			SiCMessageBoxControl msgBox = (SiCMessageBoxControl)sender;

			// The control's data replaces the window's copy, which Show reads after ShowDialog
			// returns.
			this.data = msgBox.Data;

			_closeByResult = true;
			this.DialogResult = true;
			this.Close();
		}

		private void Window_KeyUp(object sender, KeyEventArgs e)
		{
			// Closing here leaves DialogResult unset, so Show reports the ESC result.
			if (MessageBox.CanCloseESC)
			{
				if (e.Key == Key.Escape)
				{
					e.Handled = true;
					Close();
				}
			}
		}
	}
}
