using System;
using System.Runtime.InteropServices;

namespace welvonix.utils
{
    /// <summary>
    /// This is a counterpart of C<#-reserved words. It is to be used insted of
    /// reserved words like "Void" or "Bool".
    /// </summary>
    public enum ParameterType { Void, Bool, String, Enum, Int64, Double };

    /// <summary>
    /// Abstract base class for multiple value/range checkers.
    /// Getter and setter routines of the members of this class are nearly identical
    /// in the drived classes.
    /// </summary>
    public abstract class ParameterInfo
    {
        /// <summary>
        /// This function converts the text representation of a parameter type name
        /// into an enumerated value.
        /// </summary>
        /// <param name="type">The text representation of the type.</param>
        /// <returns>An enumerated value of ParameterType.</returns>
        public static ParameterType determineType(string type)
        {
            // Matching is exact and case-sensitive, and every unrecognised text, including "Bool"
            // or an empty string, falls through to Enum.
            if(type == "void") return ParameterType.Void;
            else if(type == "bool") return ParameterType.Bool;
            else if(type == "int64") return ParameterType.Int64;
            else if(type == "double") return ParameterType.Double;
            else if(type == "string") return ParameterType.String;
            else return ParameterType.Enum;
        }

        /// <summary>
        /// Stroring the type of the parameter.s
        /// </summary>
        private ParameterType _type;

        /// <summary>
        /// This function helps to decide, whether a given string value is compatible
        /// with the limitations of teh parameter represended by this class.
        /// </summary>
        /// <remarks>
        /// This function must be redeclared in all drived classes.
        /// </remarks>
        /// <param name="value">Value to be checked.</param>
        /// <returns> true, if the value is accepted, false otherwise.</returns>
        [return:MarshalAs(UnmanagedType.U1)]
        public abstract bool CanBeAssigned(string value);


        /// <summary>
        /// Consructor of the base casee. Used by drived classes.
        /// </summary>
        /// <param name="type">Type of the parameter.</param>
        protected ParameterInfo(ParameterType type)
        {
            this._type = type;
        }

        #region properties
        /// <summary>
        /// getter metod for the member _type.
        /// </summary>
        public ParameterType Type
        {
            get
            {
                return this._type;
            }
        }
        #endregion
    }

    /// <summary>
    /// Derived class for void parameter. Void parameters have no value at all, and
    /// they represent parameters with the type "void".
    /// </summary>
    public class ParameterInfo_Void : ParameterInfo
    {
        /// <summary>
        /// The type text is accepted only to match the other constructors; a void parameter always
        /// has type Void.
        /// </summary>
        internal ParameterInfo_Void(string type)
            : base(ParameterType.Void)
        {
        }

        /// <summary>
        /// This function helps to decide, whether a given string value is compatible
        /// with the limitations of teh parameter represended by this class.
        /// </summary>
        /// <remarks>Void parameters cannot be assigned.</remarks>
        /// <param name="value">Value to be checked.</param>
        /// <returns></returns>
        [return:MarshalAs(UnmanagedType.U1)]
        public override bool CanBeAssigned(string value)
        {
            // Every value is rejected, so a void parameter can never hold data.
            return false;
        }
    }

    /// <summary>
    /// Derived object for bool type parameters. Used for parameters with type
    /// "bool"
    /// </summary>
    public class ParameterInfo_Bool : ParameterInfo
    {
        /// <summary>
        /// The type text is not used; the parameter type is always Bool.
        /// </summary>
        internal ParameterInfo_Bool(string type)
            : base(ParameterType.Bool)
        {       
        }

        /// <summary>
        /// This function helps to decide, whether a given string value is compatible
        /// with the limitations of teh parameter represended by this class.
        /// </summary>
        /// <remarks>
        /// Bool parameters accept only two values: "true" and "false". All other
        /// values are considered erroneous. Values must be written in lowercase.
        /// </remarks>
        /// <param name="value">Value to be checked.</param>
        /// <returns>true, is te value "true" or "false", false otherwise.</returns>
        [return:MarshalAs(UnmanagedType.U1)]
        public override bool CanBeAssigned(string value)
        {
            // Only the exact lowercase words are accepted, so "True", "1" or " true" are all
            // rejected.
            if(value == "true" || value == "false")
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// Derived class for string type parameters. Used for parameters with the type
    /// "string"
    /// </summary>
    public class ParameterInfo_String : ParameterInfo
    {
        internal ParameterInfo_String(string type)
            : base(ParameterType.String)
        {
        }

        /// <summary>
        /// This function helps to decide, whether a given string value is compatible
        /// with the limitations of teh parameter represended by this class.
        /// </summary>
        /// <remarks>
        /// Nowadays every string is acceptable, that provides a disadvantage in a
        /// graphical mpdule: It will display all the possible values - of course -
        /// wich is the appropriate behavior for a shell, but it makes no sence in a
        /// graphical module.
        /// </remarks>
        /// <param name="value">the value to be chacked.</param>
        /// <returns>True every time by now.</returns>
        [return:MarshalAs(UnmanagedType.U1)]
        public override bool CanBeAssigned(string value)
        {
            // Any string, including an empty one, is accepted; no length or content rule applies.
            return true;
        }
    }

    /// <summary>
    /// Derivd class for enumeration type parameters. Used for parameters with
    /// enumeration type. These parameters can take a set if values only.
    /// </summary>
    public class ParameterInfo_Enum : ParameterInfo
    {
        /// <summary>
        /// Only the listed strings are valid values, compared exactly and case-sensitively.
        /// </summary>
        private string[] _elements;

        /// <summary>
        /// The type text lists the accepted values, separated by commas: "low,mid,high".
        /// </summary>
        internal ParameterInfo_Enum(string type)
            : base(ParameterType.Enum)
        {
            this._elements = type.Split(',');
        }

        /// <summary>
        /// Getter method for the set of accepted values.
        /// </summary>
        public string[] Elements
        {
            get
            {
                return this._elements;
            }
        }

        /// <summary>
        /// This function helps to decide, whether a given string value is compatible
        /// with the limitations of teh parameter represended by this class.
        /// </summary>
        /// <param name="value">The value to be checked.</param>
        /// <returns>
        /// True, if the value is one of these allowed, false otherwise.
        /// </returns>
        [return:MarshalAs(UnmanagedType.U1)]
        public override bool CanBeAssigned(string value)
        {
            // The check is a linear exact match; if _elements is empty every value is rejected.
            foreach(string s in this._elements)
            {
                if(s == value)
                    return true;
            }
            // Reached when no element matches, so a value outside the list is rejected.
            return false;
        }
    }

    /// <summary>
    /// derived class for int64 type parameters. Used for parameters with the type
    /// "int64" It can have bounds or not have bounds.
    /// </summary>
    public class ParameterInfo_Int64 : ParameterInfo
    {
        /// <summary>
        /// Tells whether the value range is bounded.
        /// </summary>
        private bool _hasBounds;
        /// <summary>
        /// The lower bound of the value range.
        /// </summary>
        private long _lo;
        /// <summary>
        /// The higher bound of the value range.
        /// </summary>
        private long _hi;

        /// <summary>
        /// The type text "int64" carries no bounds.
        /// </summary>
        internal ParameterInfo_Int64(string type)
            : base(ParameterType.Int64)
        {
            this._hasBounds = false;
        }

        #region properties
        /// <summary>
        /// Getter routine telling whether bounds are set.
        /// </summary>
        public bool HasBounds
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._hasBounds;
            }
        }

        /// <summary>
        /// Getter routine for the lower bound.
        /// </summary>
        public long LowBound
        {
            get
            {
                return this._lo;
            }
        }

        /// <summary>
        /// Getter routine for the higher bound.
        /// </summary>
        public long HighBound
        {
            get
            {
                return this._hi;
            }
        }
        #endregion

        /// <summary>
        /// This function helps to decide, whether a given string value is compatible
        /// with the limitations of teh parameter represended by this class.
        /// </summary>
        /// <param name="value">The value to be checked.</param>
        /// <returns>
        /// True, if the value in the range of the allowed values <i>or</i> no bounds
        /// are set and the string value can be converted to long.
        /// </returns>
        [return:MarshalAs(UnmanagedType.U1)]
        public override bool CanBeAssigned(string value)
        {
            // TryParse uses the current culture and fails on text out of the long range, so
            // "9223372036854775808" is rejected rather than wrapped.
            long v;
            // if the value can be converted to long...
            if(Int64.TryParse(value, out v))
            {
                // if bounds are considered, checking the actual value, then replaying
                if(this._hasBounds)
                    return ((this._lo <= v) && (v <= this._hi)) ? true : false; 
                // accepting the value, since bounds are not considered.
                else 
                    return true;
            }
            // not accepting the value at all.
            return false;
        }
    }
    
    /// <summary>
    /// derived class for double type parameters. Used for parameters with the type
    /// "double" It can have bounds or not have bounds.
    /// </summary>
    public class ParameterInfo_Double : ParameterInfo
    {
        /// <summary>
        /// Tells whether the value range is bounded.
        /// </summary>
        private bool _hasBounds;
        /// <summary>
        /// The lower bound of the value range.
        /// </summary>
        private double _lo;
        /// <summary>
        /// The higher bound of the value range.
        /// </summary>
        private double _hi;

        /// <summary>
        /// The type text "double" carries no bounds.
        /// </summary>
        internal ParameterInfo_Double(string type)
            : base(ParameterType.Double)
        {
            this._hasBounds = false;
        }

        #region properties
        /// <summary>
        /// Getter routine telling whether bounds are set.
        /// </summary>
        public bool HasBounds
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._hasBounds;
            }
        }

        /// <summary>
        /// Getter routine for the lower bound.
        /// </summary>
        public double LowBound
        {
            get
            {
                return this._lo;
            }
        }

        /// <summary>
        /// Getter routine for the higher bound.
        /// </summary>
        public double HighBound
        {
            get
            {
                return this._hi;
            }
        }
        #endregion

        /// <summary>
        /// This function helps to decide, whether a given string value is compatible
        /// with the limitations of teh parameter represended by this class.
        /// </summary>
        /// <param name="value">The value to be checked.</param>
        /// <returns>
        /// True, if the value in the range of the allowed values <i>or</i> no bounds
        /// are set and the string value can be converted to double.
        /// </returns>
        [return:MarshalAs(UnmanagedType.U1)]
        public override bool CanBeAssigned(string value)
        {
            double v;
            if(Double.TryParse(value, out v))
            {
                if(this._hasBounds)
                    return (this._lo <= v) && (v <= this._hi);
                else
                    return true;
            }
            return false;
        }
    }
}
