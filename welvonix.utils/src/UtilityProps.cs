using System.Runtime.InteropServices;

namespace welvonix.utils
{
    /// <summary>
    /// This class holds the general attributes of a utility. Instantiation of such
    /// objects is the responsibility of the developer of the utilty classes. This
    /// kind of objects are first collected through the IUtility interface, and
    /// copies of the collected erfored to the graphical main frame. This duble
    /// attitude is intentional to avoid unwannted changes in the program.
    /// </summary>
    public class UtilityProps
    {
        /// <summary>
        /// The unique name or ID of the utility.
        /// </summary>
        private string _name;

        /// <summary>
        /// Tells wether the Gui of the utility is to be shown at start or is to be 
        /// hidden.
        /// </summary>
        private bool _isHidden;

        /// <summary>
        /// The position of the gui window on the main window.
        /// </summary>
        private UtilityPosition _position;

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="name">the name (or ID) of the utility.</param>
        public UtilityProps(string name)
        {
            // Only the name is taken from the caller; a new utility starts visible and centred
            // until IsHidden or Position is changed.
            this._name = name;
            this._isHidden = false;
            // Center is the default position for any utility that does not set its own.
            this._position = UtilityPosition.Center;
        }

        /// <summary>
        /// Getter for the _name member.
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }
        }

        /// <summary>
        /// Getter and setter for the _isHidden member. Setter works from the Gui of
        /// the utility.
        /// </summary>
        public bool IsHidden
        {
            // MarshalAs U1 makes the bool cross to unmanaged callers as a single byte instead of
            // the default four-byte BOOL.
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._isHidden;
            }
            // The setter is marshalled with the same one-byte rule, so both directions use the
            // same size.
            [param:MarshalAs(UnmanagedType.U1)]
            set
            {
                this._isHidden = value;
            }
        }

        /// <summary>
        /// Getter and setter for the _position member.
        /// </summary>
        public UtilityPosition Position
        {
            get
            {
                return this._position;
            }
            set
            {
                this._position = value;
            }
        }
    }
}
