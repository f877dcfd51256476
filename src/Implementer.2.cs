/*
 * Plugs the radio-button-list region into the host: GetMenuItems builds a "Controls" menu whose
 * "RadioButtonList" entry calls AddRegion, which hands a new RadioButtonListRegion back through
 * the click arguments, while CreateNew returns one directly. GetContextMenuItems adds a
 * "Settings..." entry that opens the settings dialog of the region it was invoked on. TagName and
 * RegionType tell the host how to tag and type the region. DragAndDropFileTypes stays null until
 * Initialize sets it to an empty array.
 */
using System;
using System.Drawing;
using SMath.Controls;
using SMath.Manager;

namespace RadioButtonListRegion
{
	/// <summary>
	/// This class is called to implement a RadioButtonList region plug-in
	/// </summary>
	public class Implementer: IPluginCustomRegion
	{
		#region IPluginCustomRegion Members

		public MenuButton[] GetMenuItems(SessionProfile sessionProfile)
		{
			MenuButton items = new MenuButton("Controls");
			
			MenuButton radioButtonList = new MenuButton("RadioButtonList", AddRegion);
			// KeepOpenOnClick leaves the menu open after the entry is clicked.
			radioButtonList.Behavior = MenuButtonBehavior.KeepOpenOnClick;
			radioButtonList.Icon = SessionsManager.Current.Specifics.BitmapFromNativeImage<Bitmap>(Resources.menu);
			items.AppendChild(radioButtonList);

			return new MenuButton[]{items};
		}

		public RegionBase CreateNew(SessionProfile sessionProfile)
		{
			return new RadioButtonListRegion(sessionProfile);
		}
		
		public MenuButton[] GetContextMenuItems(MenuContext context)
		{
			MenuButton settings = new MenuButton("Settings...", delegate(MenuButtonArgs args)
			                                     {
			                                     	// The cast yields null for any other kind of region,
			                                     	// and the click then does nothing.
			                                     	RadioButtonListRegion region = args.CurrentRegion as RadioButtonListRegion;
			                                     	if (region != null)
			                                     		region.SettingsDialog();
			                                     });
			
			return new MenuButton[]{settings};
		}
		
		public string TagName
		{ 
			get { return "radiobuttonlist"; } 
		}
		
		DragAndDropFileType[] dragAndDropFileTypes;
		public DragAndDropFileType[] DragAndDropFileTypes
		{ 
			get { return dragAndDropFileTypes; }
		}
		
		public string[] SupportedClipboardFormats
		{ 
			get { return new string[0]; }
		}
		
		public Type RegionType
		{ 
			get { return typeof(RadioButtonListRegion); }
		}

		public void Initialize()
		{
			dragAndDropFileTypes = new DragAndDropFileType[0];
		}
		#endregion

		#region IPlugin Members

		public void Dispose()
		{ 
		}

		#endregion

		#region Private Members

		void AddRegion(MenuButtonArgs args)
		{
			args.CurrentRegion = new RadioButtonListRegion(args.SessionProfile);
		}

		#endregion
	}
}
