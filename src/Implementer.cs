/*
 * Registers the radio button list region with SMath Studio. The main menu gets a Controls entry
 * whose RadioButtonList child puts a new RadioButtonListRegion into args.CurrentRegion. The
 * region's context menu gets a Settings... item that opens that region's settings dialog. The tag
 * name and RegionType identify the region, and no drag-and-drop types or clipboard formats are
 * offered.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SMath.Controls;
using SMath.Drawing;
using SMath.Manager;

using SMath.Math.Numeric;
using SMath.Math;

namespace RadioButtonListRegion
{
    public class Implementer : IPluginCustomRegion
    {
        #region Properties
        /// <summary>
        /// Null until Initialize sets it to an empty array.
        /// </summary>
        private DragAndDropFileType[] dragAndDropFileTypes;
        #endregion

        public MenuButton[] GetMenuItems(SessionProfile sessionProfile)
        {
            MenuButton button = new MenuButton("RadioButtonList", AddRegion);
            button.Behavior = MenuButtonBehavior.Rightmost;
            // The icon is read from the embedded menu bitmap resource.
            button.Icon = SMath.Drawing.Graphics.Specifics.BitmapFromNativeImage<Bitmap>(Resources.menu);

            var controlsBtn  = new MenuButton("Controls");

            controlsBtn.AppendChild(button);

            return new MenuButton[] { controlsBtn };
        }
        public RegionBase CreateNew(SessionProfile sessionProfile)
        {
            return new RadioButtonListRegion(sessionProfile);
        }
        public MenuButton[] GetContextMenuItems(MenuContext context)
        {
            MenuButton btn = new MenuButton("Settings...", args =>
            {
                // The settings item does nothing unless the clicked region is a
                // RadioButtonListRegion.
                RadioButtonListRegion me = args.CurrentRegion as RadioButtonListRegion;
                if(me != null)
                {
                    me.SettingsDialog();
                }
            });
            return new MenuButton[] { btn };
        }
        public string TagName
        {
            get { return "radiobuttonlist";    }
        }
        public DragAndDropFileType[] DragAndDropFileTypes
        {
            get { return dragAndDropFileTypes; }
        }
        public string[] SupportedClipboardFormats
        {
            get { return new string[0];        }
        }
        public Type RegionType
        {
            get {
                return typeof(RadioButtonListRegion);
            }
        }

        public void Initialize()
        {
            dragAndDropFileTypes = new DragAndDropFileType[0];
        }
        public void Dispose()
        { }

        private void AddRegion(MenuButtonArgs args)
        {
            args.CurrentRegion = new RadioButtonListRegion(args.SessionProfile);
        }
    }
}
