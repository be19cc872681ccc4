namespace welvonix.utils
{
    /// <summary>
    /// This class is for ahndling the utility adapters. They have own mihjnu
    /// controlloers and are collected together to handle them as one being.
    /// </summary>
    internal class UtilityPlusController
    {
        /// <summary>
        /// Reference to the utility.
        /// </summary>
        private IUtility _utility;
        /// <summary>
        /// Controllers for the menu.
        /// </summary>
        private UtilController _controller;

        /// <summary>
        /// Constructor builder. Crautes invalid object if there is no specified
        /// utility for it.
        /// </summary>
        /// <param name="utility">The utile object to be wrapped.</param>
        public UtilityPlusController(IUtility utility)
        {
            // A null utility is stored without a check, so the wrapper can exist without a usable
            // utility.
            this._utility = utility;
            // Each wrapped utility gets its own empty menu controller for the records it adds.
            this._controller = new UtilController();
        }

        #region propeties
        /// <summary>
        /// Getter method for the utility member.
        /// </summary>
        public IUtility Utility
        {
            get
            {
                return this._utility;
            }
        }

        /// <summary>
        /// Getter method for the controller object.
        /// </summary>
        public UtilController Controller
        {
            get
            {
                return this._controller;
            }
        }
        #endregion
    }
}
