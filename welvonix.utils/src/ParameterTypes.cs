namespace welvonix.utils
{
    /// <summary>
    /// Parameter of the type "bool".
    /// </summary>
    public class ParameterBool : Parameter
    {
        internal ParameterBool(string name, ParameterInfo_Bool info, ParameterSet owner)
            : base(name, info, owner, "Value")
        {
        }
    }

    /// <summary>
    /// Parameter of the type "double".
    /// </summary>
    public class ParameterDouble : Parameter
    {
        internal ParameterDouble(string name, ParameterInfo_Double info, ParameterSet owner)
            : base(name, info, owner, "Value")
        {
        }
    }

    /// <summary>
    /// Parameter of an enumeration type, such as "low,mid,high".
    /// </summary>
    public class ParameterEnum : Parameter
    {
        internal ParameterEnum(string name, ParameterInfo_Enum info, ParameterSet owner)
            : base(name, info, owner, "Value")
        {
        }
    }

    /// <summary>
    /// Parameter of the type "int64".
    /// </summary>
    public class ParameterInt64 : Parameter
    {
        internal ParameterInt64(string name, ParameterInfo_Int64 info, ParameterSet owner)
            : base(name, info, owner, "Value")
        {
        }
    }

    /// <summary>
    /// Parameter of the type "string".
    /// </summary>
    public class ParameterString : Parameter
    {
        internal ParameterString(string name, ParameterInfo_String info, ParameterSet owner)
            : base(name, info, owner, "Value")
        {
        }
    }

    /// <summary>
    /// Parameter of the type "void"; it holds no value.
    /// </summary>
    public class ParameterVoid : Parameter
    {
        internal ParameterVoid(string name, ParameterInfo_Void info, ParameterSet owner)
            : base(name, info, owner, "Value")
        {
        }
    }
}
