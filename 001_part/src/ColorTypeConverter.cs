/*
 * Supplies a property grid dropdown with a fixed list of color names and maps a name back to its
 * position in that list. The constructor copies the caller's names. GetStandardValuesSupported and
 * GetStandardValues hand that copy to the grid as the dropdown entries, in the order received.
 * Conversion itself is left to the base TypeConverter. After Dispose the list is empty, so the
 * dropdown has no entries and every lookup returns -1.
 */
using System;
using System.Runtime.InteropServices;

unsafe partial class ColorTypeConverter : System.ComponentModel.TypeConverter, System.IDisposable
{
    private System.Collections.ArrayList m_colorNameList;   // private:
    private std.map*  m_colorTable;        // private:
    private IPropInteractionInterface* m_propInteractionInterface; // private:

    public ColorTypeConverter(IPropInteractionInterface* aPropInteractionInterface, System.Collections.ArrayList  colorNameList)
       // public:
    {
        m_propInteractionInterface = aPropInteractionInterface;
        // A copy keeps the names in list order; ReleaseResources clears it, not the caller's list.
        m_colorNameList = new System.Collections.ArrayList(colorNameList);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext  context) // virtual
       // public:
    {
        // Returning true makes the grid ask GetStandardValues for the entries it offers in a
        // dropdown.
        return true;
    }
	
    public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext  context) // virtual
       // public:
    {
        return new System.ComponentModel.TypeConverter.StandardValuesCollection(m_colorNameList);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext  context, Type  sourceType) // virtual
       // public:
    {
        // No color-specific conversion is added; sources and targets are whatever the base
        // TypeConverter accepts.
        return base.CanConvertFrom(context, sourceType);
    }

    public override Object  ConvertFrom(System.ComponentModel.ITypeDescriptorContext  context, System.Globalization.CultureInfo  culture, Object  value) // virtual
       // public:
    {
        return base.ConvertFrom(context, culture, value);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext  context, Type  destinationType) // virtual
       // public:
    {
        return base.CanConvertTo(context, destinationType);
    }

    public override Object  ConvertTo(System.ComponentModel.ITypeDescriptorContext  context, System.Globalization.CultureInfo  culture, Object  value, Type  destinationType) // virtual
       // public:
	{
        return base.ConvertTo(context, culture, value, destinationType);
    }

    public int findColorByName(string  colorName)
       // public:
    {
        int ii = 0;
        // An empty list skips the loop and falls through to -1.
        if (0 < m_colorNameList.Count)
        {
            do
            {
                // The comparison is ordinal and case-sensitive. For {"Red","Green"}, "Green" gives
                // 1 and "green" gives -1. When names repeat, the first index wins. An entry that
                // is not a string makes the cast throw.
                if (System.String.CompareOrdinal((System.String)m_colorNameList[ii], colorName) == 0)
                {
                    return ii;
                }
            } while (++ii < m_colorNameList.Count);
        }
        return -1;
    }

    private void ConvertStringToWstr(std.wstring*  dstStr, string  srcStr)
       // private:
    {
        // Clearing first makes the wide string hold only srcStr. UTF-16 code units are appended
        // one by one, and an empty srcStr leaves it empty.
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

    /// <summary>
    /// Clears the names and drops the native pointers; what they point to belongs to the host.
    /// </summary>
    private void ReleaseResources()
       // private:
    {
        m_colorNameList.Clear();
        m_colorTable = null;
        m_propInteractionInterface = null;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool  disposing) // virtual
    {
        if (disposing)
        {
            // Only the disposing path releases. A call with false leaves the list and pointers as
            // they are.
            ReleaseResources();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

}
