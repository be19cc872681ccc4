using System.Collections.Generic;

namespace welvonix.utils
{
    /// <summary>
    /// This class is the container of menu items that a utility can plug in.
    /// </summary>
    public class UtilController
    {
        /// <summary>
        /// A collection of menu item records.
        /// </summary>
        private List<ActionMenuRecord> _records;

        /// <summary>
        /// Geter method for _records.
        /// </summary>
        internal List<ActionMenuRecord> Records
        {
            get
            {
                return this._records;
            }
        }

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        public UtilController()
        {
            // The record list starts empty, so a controller whose utility adds nothing simply
            // contributes no menu items.
            this._records = new List<ActionMenuRecord>();
        }
        /// <summary>
        /// Add a top level menu item to the controller.
        /// </summary>
        /// <param name="record">The top level menu item</param>
        /// <returns>A reference to the added menu item</returns>
        public ActionMenuRecord AddMenuRecord(ActionMenuRecord record)
        {
            // Records are kept in the order they are added, and the same record may be added more
            // than once without any check.
            this._records.Add(record);
            return record;
        }
    }
}
