/*
 * Base for editors that open a modal dialog: the Modal style makes the property grid show an
 * ellipsis button that starts editing. The class keeps the property data and host interaction
 * pointers for that dialog but owns neither, so Dispose releases nothing.
 */
using System;
using System.Runtime.InteropServices;

unsafe class EntPropStringDialogCallUITypeEditor : System.Drawing.Design.UITypeEditor, System.IDisposable
{
    // ---------------------------------------------------------
    protected IPropInteractionInterface* m_PropInteractionInterface;   // protected:
    protected ParamCoordinator* m_propertyData;        // protected:
    // ---------------------------------------------------------

    // public:
    public EntPropStringDialogCallUITypeEditor(ParamCoordinator* propertyData, IPropInteractionInterface* aPropInteractionInterface)
    {
        m_PropInteractionInterface = aPropInteractionInterface;
        m_propertyData = propertyData;
    }

    public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext  context) // virtual
       // public:
       
    {
        // Modal blocks the grid until the dialog closes, unlike the DropDown style used by the
        // list editor.
        return System.Drawing.Design.UITypeEditorEditStyle.Modal;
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
