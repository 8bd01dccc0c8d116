/*
 * Lets the user pick an entry from a list that drops down under a property grid cell, and returns
 * the pick as a one-based number. The constructor builds a borderless ListBox, hooks its selection
 * event and calls initList, which derived classes use to fill the list. EditValue stores the
 * editor service in edSvc and blocks in DropDownControl. A selection change calls CloseDropDown,
 * which ends that wait.
 */
using System;
using System.Runtime.InteropServices;

unsafe class EntPropArrayUITypeEditor : System.Drawing.Design.UITypeEditor, System.IDisposable
{
    protected System.Windows.Forms.ListBox vertexList;   // protected:
    protected System.Windows.Forms.Design.IWindowsFormsEditorService edSvc; // protected:

    // public:
    public EntPropArrayUITypeEditor(ParamCoordinator* propertyData)
    {
        this.vertexList = new System.Windows.Forms.ListBox();

        this.vertexList.SelectedValueChanged += new System.EventHandler(this.selectedValueChanged);
        this.vertexList.BorderStyle = System.Windows.Forms.BorderStyle.None;
        // initList is virtual and runs inside this constructor, so an override executes before the
        // derived class's constructor body has run.
        initList(propertyData);
    }

    public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext  context) // virtual
       // public:
       
    {
        return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
    }

    public override Object  EditValue(System.ComponentModel.ITypeDescriptorContext  context, IServiceProvider  provider, Object  value) // virtual
       // public:
    {
        edSvc = provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService))
            as System.Windows.Forms.Design.IWindowsFormsEditorService;
        if (null != edSvc)
        {
            edSvc.DropDownControl(vertexList);
            // SelectedIndex is zero-based and -1 with nothing chosen. Index 2 becomes 3, and no
            // choice becomes 0.
            value = vertexList.SelectedIndex + 1;
        }
        return value;
    }

    public void selectedValueChanged(Object  sender, EventArgs  e)
       // public:
    {
        // edSvc stays null until the first EditValue, for example while initList adds items that
        // raise the event.
        if (edSvc != null)
        {
            edSvc.CloseDropDown();
        }
    }

    public virtual void initList(ParamCoordinator* propertyData)
       // public:
    {
    }

    protected void ConvertStringToSB(std.wstring*  srcStr, System.Text.StringBuilder  dstStr)
       // protected:
    {
        // Sizing the builder up front lets the indexer assign each position directly, and a
        // zero-length source leaves it empty.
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

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool  disposing) // virtual
    {
        if (disposing)
        {
            vertexList.Dispose();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

}
