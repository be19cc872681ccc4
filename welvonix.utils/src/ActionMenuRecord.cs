using System;
using System.Drawing;
using System.Collections.Generic;

namespace welvonix.utils
{
    /// <summary>
    /// This class constitutes a single record of a menu item. It composes the
    /// text and associated image, and the reference to the event handler that
    /// should be activated when menu item is activated. It keeps the collection
    /// of child items also, for creating sub menues.
    /// </summary>
    public class ActionMenuRecord
    {
        /// <summary>
        /// The name (or text) of the menu item.
        /// </summary>
        private string _name;
        /// <summary>
        /// The image associated with the menu item.
        /// </summary>
        private Image _image;
        /// <summary>
        /// The reference to the event handler that should be activated when menu
        /// item is activated
        /// </summary>
        private EventHandler _handler;
        /// <summary>
        /// The list of children menu items.
        /// </summary>
        private List<ActionMenuRecord> _childs;
        /// <summary>
        /// Constructor of the menu item
        /// </summary>
        /// <param name="name"> Name or text associated with the menu itean.</param>
        /// <param name="image">Image associated with the menu item.</param>
        public ActionMenuRecord(string name, Image image)
        {
            // Handler starts null, so a record with no handler set carries no action; callers must
            // check Handler before invoking it.
            this._name = name;
            this._image = image;
            this._handler = null;
            // The child list is created empty here, so Childs is never null and a record with no
            // children can be iterated without a check.
            this._childs = new List<ActionMenuRecord>();
        }
        /// <summary>
        /// Getter for the _name.
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }
        }
        /// <summary>
        /// Getter for _image
        /// </summary>
        public Image Image
        {
            get
            {
                return this._image;
            }
        }
        /// <summary>
        /// Getter and setter for the reference to the _handler
        /// </summary>
        public EventHandler Handler
        {
            get
            {
                return this._handler;
            }
            set
            {
                this._handler = value;
            }
        }
        /// <summary>
        /// Getter method for _childs
        /// </summary>
        internal List<ActionMenuRecord> Childs
        {
            get
            {
                // This returns the live list rather than a copy, so changes made through it change
                // this record's submenu directly.
                return this._childs;
            }
        }
        /// <summary>
        /// create a new child menu item to this instance
        /// </summary>
        /// <param name="name">nmane or texy of the child menu item</param>
        /// <param name="image">image associated with the menu item</param>
        /// <returns>A refernce to the created child menu item</returns>
        public ActionMenuRecord CreateChild(string name, Image image)
        {
            // The child is appended to this record's list and the same reference is returned, so
            // the caller can set its Handler or add grandchildren afterwards.
            ActionMenuRecord arec = new ActionMenuRecord(name, image);
            // No duplicate check is made: adding two children with the same name gives two
            // separate entries, kept in insertion order.
            this._childs.Add(arec);
            return arec;
        }
    }
}
