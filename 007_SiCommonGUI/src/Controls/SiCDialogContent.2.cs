/*
 * A WPF control that shows one dialog and is refreshed by repeated Update calls carrying
 * SiSDialogInfo messages. Update replaces the DataContext with a view model when the dialog type
 * changes, and picks the control's Style from a resource key built from that type. It then copies
 * the remember flag, sub-header, image, size and extra key/value parameters onto dependency
 * properties, and finally passes the info on to the view model. Command bindings of a view model
 * that implements SiICommandViewModel are registered while the control is loaded, and unregistered
 * on unload or when Update replaces the model.
 */
namespace SiCommonGUI.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Media.Imaging;
	using VelleVan.Consts;
	using ViewModel;

	public class SiCDialogContent : Control
	{
		/// <summary>
		/// Registered read-only, so only this class can set ID, through the key in the private
		/// setter; the constructor is the only caller.
		/// </summary>
		private static readonly DependencyPropertyKey IDPropertyKey = DependencyProperty.RegisterReadOnly("ID", typeof(string), typeof(SiCDialogContent), new FrameworkPropertyMetadata(string.Empty));
		public static readonly DependencyProperty IDProperty = IDPropertyKey.DependencyProperty;
		public static readonly DependencyProperty RememberAnswerProperty = DependencyProperty.Register("RememberAnswer", typeof(bool), typeof(SiCDialogContent), new FrameworkPropertyMetadata(false));
		public static readonly DependencyProperty DialogTypeProperty = DependencyProperty.Register("DialogType", typeof(SiEDialogType), typeof(SiCDialogContent), new FrameworkPropertyMetadata(SiEDialogType.TEXT, null));
		public static readonly DependencyProperty StyleKeyProperty = DependencyProperty.Register("StyleKey", typeof(ComponentResourceKey), typeof(SiCDialogContent), new FrameworkPropertyMetadata(null));
		public static readonly DependencyProperty SubHeaderProperty = DependencyProperty.Register("SubHeader", typeof(string), typeof(SiCDialogContent), new FrameworkPropertyMetadata(null));
		public static readonly DependencyProperty ImageResourceProperty = DependencyProperty.Register("ImageResource", typeof(ImageSource), typeof(SiCDialogContent), new FrameworkPropertyMetadata(null));
		public static readonly DependencyProperty OptionalParametersProperty = DependencyProperty.Register("OptionalParameters", typeof(Dictionary<string, string>), typeof(SiCDialogContent), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty HasSubHeaderChangedProperty = DependencyProperty.Register("HasSubHeaderChanged", typeof(bool), typeof(SiCDialogContent), new FrameworkPropertyMetadata(false));

		public SiCDialogContent( string ID )
		{
			this.ID = ID;
			// Each instance gets its own dictionary because the metadata default is null, and
			// Update adds into it without a null check.
			OptionalParameters = new Dictionary<string, string>();

			// These handlers attach and detach the view model's command bindings as the control
			// enters and leaves the visual tree.
			Loaded += OnLoaded;
			Unloaded += OnUnloaded;

		}

		public string ID
		{
			get { return ( string )GetValue( IDProperty ); }
			private set { SetValue( IDPropertyKey, value ); }
		}

		/// <summary>
		/// Steuert, ob die SiCDialog-Instanz das Antworten des Buttons in der Registry speichern soll.
		/// </summary>
		[System.ComponentModel.Browsable( true )]
		[System.ComponentModel.Category( "Evvovik" )]
		[System.ComponentModel.Description( "Button-Click soll in der Registry gespeichert werden" )]
		public bool RememberAnswer
		{
			get { return ( bool )GetValue( RememberAnswerProperty ); }
			set { SetValue( RememberAnswerProperty, value ); }
		}

		[System.ComponentModel.Browsable( true )]
		[System.ComponentModel.Category( "Evvovik" )]
		[System.ComponentModel.Description( "Art des Dialogs" )]
		public VelleVan.Consts.SiEDialogType DialogType
		{
			get { return (VelleVan.Consts.SiEDialogType)GetValue( DialogTypeProperty ); }
			set { SetValue(DialogTypeProperty, value); }
		}



		[System.ComponentModel.Browsable( true )]
		[System.ComponentModel.Category( "Evvovik" )]
		[System.ComponentModel.Description( "Style-Key für Dialog" )]
		public ComponentResourceKey StyleKey
		{
			// Built on every read from the current DialogType name; for example, TEXT_INPUT gives
			// ComponentResourceKey(typeof(SiCDialogContent), "TEXT_INPUT"). StyleKeyProperty's
			// stored value is not consulted.
			get { return new ComponentResourceKey(typeof(SiCDialogContent), DialogType.ToString()); }
		}

		/// <summary>
		/// Meldungsfenster-Titel (im Nachrichtenfenster)
		/// </summary>

		[System.ComponentModel.Browsable( true )]
		[System.ComponentModel.Category( "Evvovik" )]
		[System.ComponentModel.Description( "Titel über dem Dialog-Inhalt (nur benötigt, falls dieser vom Standard abweicht)" )]
		public string SubHeader
		{

			get { return (string)GetValue( SubHeaderProperty ); }
			// Only this CLR setter clears HasSubHeaderChanged. A binding writes the dependency
			// property directly, skips this setter and leaves the flag as it was.
			set
			{
				SetValue( SubHeaderProperty, value );
				HasSubHeaderChanged = false;
			}
		}

		[System.ComponentModel.Browsable( true )]
		[System.ComponentModel.Category( "Evvovik" )]
		[System.ComponentModel.Description( "Ressource für das Bild (nur benötigt, falls dieser vom Standard abweicht)" )]
		public ImageSource ImageResource
		{
			get { return (ImageSource)GetValue( ImageResourceProperty ); }
			set { SetValue( ImageResourceProperty, value ); }
		}


		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Liste mit optionalen Parametern")]
		public Dictionary<string, string> OptionalParameters
		{
			get { return (Dictionary<string, string>)GetValue(OptionalParametersProperty); }
			set { SetValue(OptionalParametersProperty, value); }
		}

		/// <summary>
		/// Muss manuell auf True gesetzt werden, wenn ein neuer Subheader geschickt wurde.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Gibt an, ob ein neuer SubHeader Text vom Kern geschickt wurde.")]
		public bool HasSubHeaderChanged
		{
			get { return (bool)GetValue(HasSubHeaderChangedProperty); }
			set { SetValue(HasSubHeaderChangedProperty, value); }
		}

		/// <summary>
		/// Aktualisiert die Dialoginhalte
		/// </summary>
		/// <param name="info">Dialog-Infos</param>
		public virtual void Update( SiSDialogInfo info )
		{

			// Only a change of dialog type creates a new view model. The same type keeps the
			// current model and the state it has built up. Because DialogType defaults to TEXT, a
			// first info of type TEXT creates none.
			if (info.m_eDialogType != DialogType)
			{ // neuer Dialogtyp wird empfangen
				var oldCommandModel = DataContext as SiICommandViewModel;
				// Unregistering is needed only while loaded, because OnUnloaded has already
				// removed the bindings of an unloaded control.
				if (IsLoaded && oldCommandModel != null)
				{
					oldCommandModel.UnregisterCommandBindings(this);
				}
				switch (info.m_eDialogType)
				{
					case SiEDialogType.PRE_EXPORT:
						DataContext = new SiCDialogPreExportViewModel();
						break;

					case SiEDialogType.TEXT_INPUT:
						DataContext = new SiCDialogTextInputViewModel();
						break;

					case SiEDialogType.DELETE_FILE:
						DataContext = new SiCDialogDeleteFileViewModel();
						break;

					case SiEDialogType.FIRST_START:
						DataContext = new SiCDialogFirstStartViewModel();
						break;

					case SiEDialogType.TEXT_DISPLAY:
						DataContext = new SiCDialogTextDisplayViewModel();
						break;

					// Types without a view model get a null DataContext, so the model update at
					// the end is skipped for them.
					default:
						DataContext = null;
						break;
				}
				var newCommandModel = DataContext as SiICommandViewModel;
				if (IsLoaded && newCommandModel != null)
				{
					newCommandModel.RegisterCommandBindings(this);
				}
			}
			// DialogType must be set before StyleKey is read, since the key is built from it; a
			// missing resource sets Style to null.
			DialogType = info.m_eDialogType;
			Style = TryFindResource( StyleKey ) as Style;

			// A null remember flag leaves RememberAnswer unchanged.
			if ( info.m_tsRememberAnswer != null )
			{
				RememberAnswer = info.m_tsRememberAnswer.Value;
			}

			// Null clears the sub-header. A value matched by SiSStringTemplates.IsIgnore keeps the
			// previous sub-header and flag.
			if ( info.m_sSubHeader != null )
			{
				if ( !SiSStringTemplates.IsIgnore( info.m_sSubHeader ) )
				{
					// Set after SubHeader on purpose: the SubHeader setter resets this flag to
					// false.
					SubHeader = info.m_sSubHeader;
					HasSubHeaderChanged = true;
				}
			}
			else
			{
				SubHeader = null;
			}

			if ( info.m_sImageResourceId != null )
			{
				if ( !SiSStringTemplates.IsIgnore( info.m_sImageResourceId ) )
				{
					// Looked up in application resources. An ImageBrush supplies its ImageSource
					// and a BitmapImage is used directly; any other resource, or a missing key,
					// leaves ImageResource unchanged.
					object imageResource = Application.Current.TryFindResource( info.m_sImageResourceId );
					ImageBrush imageBrush = imageResource as ImageBrush;

					if ( imageBrush != null )
					{
						ImageResource = imageBrush.ImageSource;
					}
					else
					{
						BitmapImage bitmapImage = imageResource as BitmapImage;

						if ( bitmapImage != null )
						{
							ImageResource = bitmapImage;
						}
					}
				}
			}
			else
			{
				// Null clears the image, unlike an ignored value, which keeps it.
				ImageResource = null;
			}

			// Width and Height are applied to the control itself when they parse as doubles in the
			// current culture, and they are not stored. Other keys are added or overwritten, and
			// keys from earlier updates stay. Example: Width "400" and Mode "a" set Width to 400
			// and store Mode=a.
			if ((info.m_optionalParameters != null) && (info.m_optionalParameters.Count > 0))
			{ 
			    foreach (var item in info.m_optionalParameters)
				{
				    if (item.m_sKey == "Width")
					{
						double width;
						if ( double.TryParse( item.m_sValue, out width ) )
						{
							this.Width = width;
						}
					}
				    else if (item.m_sKey == "Height")
					{
						double height;
						if ( double.TryParse( item.m_sValue, out height ) )
						{
							this.Height = height;
						}
					}
					else if ( !OptionalParameters.ContainsKey( item.m_sKey ) )
					{
						OptionalParameters.Add( item.m_sKey, item.m_sValue );
					}
					else if ( OptionalParameters[ item.m_sKey ] != item.m_sValue )
					{
						OptionalParameters[ item.m_sKey ] = item.m_sValue;
					}
				}
			}
			// Runs after any DataContext swap, so a newly created view model receives this same
			// info as its first update.
			var model = DataContext as SiIMessageDataContainer<SiSDialogInfo>;
			if (model != null)
			{
				model.Update( info );
			}
		}

		/// <summary>
		/// Registers the current view model's command bindings each time the control loads. Update
		/// handles models that are swapped while the control stays loaded.
		/// </summary>
		private void OnLoaded(object sender, EventArgs e)
		{
			var model = DataContext as SiICommandViewModel;
			if(model != null)
			{
				model.RegisterCommandBindings(this);
			}
		}

		private void OnUnloaded(object sender, EventArgs e)
		{
			var model = DataContext as SiICommandViewModel;
			if(model != null)
			{
				model.UnregisterCommandBindings(this);
			}
		}
	}
}
