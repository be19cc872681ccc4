/*
 * Builds a form whose single "Utilities" menu is rebuilt every time it drops down. The rebuild
 * merges the utility names the loader finds with the utilities already open. Open utilities show
 * their external name, description and active check mark, and a click toggles them. Names not yet
 * open are opened through the manager on click, and failures appear in a message box. After a
 * separator, each open utility's controller records become nested menu items.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using welvonix.utils;

namespace ttg.services
{
    /// <summary>
    /// The main frame. Its menu "Utilities" lists the available and the open utilities and, below
    /// a separator, the menu records that the open utilities plug into their controllers.
    /// </summary>
    internal class MainFrame : Form
    {
        private ToolStripMenuItem _utilitiesMenu;

        internal MainFrame()
        {
            MenuStrip menu = new MenuStrip();
            _utilitiesMenu = new ToolStripMenuItem("Utilities");
            // A placeholder item, so that the menu drops down and is rebuilt on opening.
            _utilitiesMenu.DropDownItems.Add(new ToolStripSeparator());
            // The menu is rebuilt on every opening, so utilities opened or toggled since the last
            // drop-down show up without other bookkeeping.
            _utilitiesMenu.DropDownOpening += delegate { BuildUtilitiesMenu(); };
            menu.Items.Add(_utilitiesMenu);
            MainMenuStrip = menu;
            Controls.Add(menu);
            Text = "Utilities";
        }

        private void BuildUtilitiesMenu()
        {
            List<UtilityPlusController> open = UtilManager.Utilities;
            List<string> names = UtilLoader.findAvailableUtilities();
            foreach (UtilityPlusController u in open)
            {
                // Open utilities the loader no longer reports are appended so they stay reachable,
                // and names already listed are not added twice.
                if (names.IndexOf(u.Utility.Name) < 0)
                    names.Add(u.Utility.Name);
            }

            // Clearing also removes the placeholder separator set up in the constructor.
            _utilitiesMenu.DropDownItems.Clear();
            foreach (string name in names)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(name);
                // A null result means no open utility has this name, which selects the "open on
                // click" branch below.
                UtilityPlusController u = open.Find(o => o.Utility.Name == name);
                if (u != null)
                {
                    item.Text = u.Utility.ExternalName;
                    item.ToolTipText = u.Utility.Description;
                    item.Checked = u.Utility.IsActive();
                    item.Click += delegate { u.Utility.ActivateOrDeActivate(); };
                }
                else
                {
                    item.Click += delegate
                    {
                        string error;
                        // A null result signals failure, with the reason returned in the out
                        // parameter; the new utility appears at the next menu opening.
                        if (UtilManager.Open(new UtilityProps(name), out error) == null)
                            MessageBox.Show(error);
                    };
                }
                _utilitiesMenu.DropDownItems.Add(item);
            }

            _utilitiesMenu.DropDownItems.Add(new ToolStripSeparator());
            foreach (UtilityPlusController u in open)
            {
                foreach (ActionMenuRecord record in u.Controller.Records)
                    _utilitiesMenu.DropDownItems.Add(CreateItem(record));
            }
        }

        private static ToolStripMenuItem CreateItem(ActionMenuRecord record)
        {
            // Recursion follows the record's Childs tree, so each child record becomes a submenu
            // item at the same depth.
            ToolStripMenuItem item = new ToolStripMenuItem(record.Name, record.Image, record.Handler);
            foreach (ActionMenuRecord child in record.Childs)
                item.DropDownItems.Add(CreateItem(child));
            return item;
        }
    }
}
