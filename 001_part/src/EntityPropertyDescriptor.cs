/*
 * Presents one integer property to the property grid and keeps its value in the public Index field
 * instead of reading it from a component. GetValue and SetValue ignore the component argument, so
 * every component shown sees the same value. Reset is turned off, and the value is never marked
 * for serialization. Two helpers copy text between a native wide string and a StringBuilder or
 * String, one character at a time. freeDescriptorData only nulls the native pointers and frees
 * nothing.
 */
using System;
using System.Runtime.InteropServices;

unsafe partial class EntityPropertyDescriptor : System.ComponentModel.PropertyDescriptor, System.IDisposable
{
    // ---------------------------------------------------------
    public int Index;                                         // public:
    protected IPropInteractionInterface* m_propInteractionInterface;    // protected:
    protected ParamCoordinator* m_propertyData;             // protected:
    // ---------------------------------------------------------

    public EntityPropertyDescriptor(ParamCoordinator* propertyData, IPropInteractionInterface* aPropInteractionInterface)
               : base("Property", null)
    {
        m_propInteractionInterface = aPropInteractionInterface;
        m_propertyData = propertyData;
    }

    public void freeDescriptorData()
    {
        m_propInteractionInterface = null;
        m_propertyData = null;
    }

    public override Type ComponentType // virtual
    {
        get
        {
            return typeof(System.Int32);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool CanResetValue(Object  component) // virtual
    {
        return false;
    }

    public override void ResetValue(Object  component) // virtual
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool ShouldSerializeValue(Object  component) // virtual
    {
        return false;
    }

    public override Type PropertyType // virtual
    {
        get
        {
            return typeof(System.Int32);
        }
    }

    public override bool IsReadOnly // virtual
    {
        get
        {
            return false;
        }
    }

    public override Object  GetValue(Object  component) // virtual
    {
        // Index is boxed on each call, so the grid gets a copy of the number.
        return Index;
    }

    public override void SetValue(Object  component, Object  value) // virtual
    {
        // The cast unboxes exactly an int. A boxed long such as 5L, a string or null makes it
        // throw.
        Index = (int)value;
    }

    /// <summary>
    /// The builder's length is set first so the indexer can write every position; an empty source
    /// leaves the builder empty. Each wide character is copied as it is.
    /// </summary>
    protected void ConvertStringToSB(std.wstring*  srcStr, System.Text.StringBuilder  dstStr)
    {
        dstStr.Length = (int)StdString.Length(srcStr);
        int charIndex = 0;
        if (0 < StdString.Length(srcStr)) // unsigned
        {
            do
            {
                dstStr[charIndex] = *StdString.At(srcStr, (ulong)charIndex);
                ++charIndex;
            } while ((ulong)charIndex < StdString.Length(srcStr)); // unsigned
        }
    }

    protected void ConvertStringToWstr(std.wstring*  dstStr, string  srcStr)
    {
        // Clearing first makes the wide string hold only srcStr, and an empty srcStr leaves it
        // empty.
        StdString.Clear(dstStr);
        int charIndex = 0;
        if (0 < srcStr.Length)
        {
            do
            {
                StdString.Append(dstStr, srcStr[charIndex]);
                ++charIndex;
            } while (charIndex < srcStr.Length);
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool  disposing) // virtual
    {
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

}
