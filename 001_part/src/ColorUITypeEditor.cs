/*
 * Holds the host interaction pointer and a shared ColorTypeConverter for a color editor, and tells
 * the property grid that this editor paints a value preview. Dispose does nothing, so disposing
 * the editor leaves the converter it was given alive; whoever created that converter must dispose
 * it.
 */
using System;
using System.Runtime.InteropServices;

unsafe class ColorUITypeEditor : System.Drawing.Design.UITypeEditor, System.IDisposable
{
    // ---------------------------------------------------------
    protected ColorTypeConverter m_TypeConverter;       // protected
    protected System.Windows.Forms.Design.IWindowsFormsEditorService edSvc; // protected:
    protected IPropInteractionInterface* m_propInteractionInterface; // protected
    // ---------------------------------------------------------

    public ColorUITypeEditor(IPropInteractionInterface* aPropInteractionInterface, 
                             ParamCoordinator* propertyData, ColorTypeConverter aColorConverter)
    {
        this.m_propInteractionInterface = aPropInteractionInterface;
        this.m_TypeConverter = aColorConverter;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext  context) // virtual
    {
        // True makes the grid call PaintValue to draw a small preview box beside the value.
        return true;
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
