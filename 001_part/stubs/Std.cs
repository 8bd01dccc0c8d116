using System;
using System.Runtime.InteropServices;

// Stand-in for the parts of the C++ standard library that the library uses: std::map, only held
// as a pointer, and std::wstring with the four calls that the string helpers make on it.
namespace std
{
    struct map
    {
    }

    /// <summary>
    /// A native, growing buffer of chars and its length.
    /// </summary>
    unsafe struct wstring
    {
        internal char* buffer;
        internal ulong length;
        internal ulong capacity;
    }
}

unsafe static class StdString
{
    /// <summary>
    /// Empties the string and frees its buffer.
    /// </summary>
    public static void Clear(std.wstring* str)
    {
        if (str->buffer != null)
        {
            Marshal.FreeHGlobal((IntPtr)str->buffer);
        }
        *str = new std.wstring();
    }

    public static void Append(std.wstring* str, char ch)
    {
        if (str->length == str->capacity)
        {
            str->capacity = 2 * str->capacity + 8;
            IntPtr size = (IntPtr)((long)str->capacity * sizeof(char));
            str->buffer = (char*)(str->buffer == null ? Marshal.AllocHGlobal(size)
                                                      : Marshal.ReAllocHGlobal((IntPtr)str->buffer, size));
        }
        str->buffer[str->length++] = ch;
    }

    public static ulong Length(std.wstring* str)
    {
        return str->length;
    }

    public static char* At(std.wstring* str, ulong index)
    {
        return str->buffer + index;
    }
}
