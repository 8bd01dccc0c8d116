// The example plays the CAD host: a Form whose PropertyGrid shows one entity's three properties
// through the library's descriptors, converter and editors. The host's native pointers are null
// here, as the library only stores them.
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// A drop-down editor for the Vertex property. It passes a null host pointer, which the library
/// only stores. Its list is built the way a host's would be: each name goes into a native
/// std::wstring and comes back through ConvertStringToSB, so the grid shows whatever that
/// conversion produces.
/// </summary>
unsafe class VertexListEditor : EntPropArrayUITypeEditor
{
    public VertexListEditor() : base(null)
    {
    }

    public override void initList(ParamCoordinator* propertyData)
    {
        foreach (string name in new[] { "Start point", "Mid point", "End point" })
        {
            // The host holds the names as std::wstring.
            std.wstring point = new std.wstring();
            foreach (char ch in name)
            {
                StdString.Append(&point, ch);
            }
            StringBuilder text = new StringBuilder();
            ConvertStringToSB(&point, text);
            vertexList.Items.Add(text.ToString());
            // Clear frees the buffer that Append allocated and resets the struct; without it each
            // name would keep its native memory.
            StdString.Clear(&point);
        }
    }
}

/// <summary>
/// A descriptor with no host pointers, identified only by its name. GetEditor ignores the requested
/// base type and returns the same editor object every time.
/// </summary>
unsafe class HostPropertyDescriptor : EntityPropertyDescriptor
{
    private readonly string name;
    private readonly object editor;

    public HostPropertyDescriptor(string name, object editor) : base(null, null)
    {
        this.name = name;
        this.editor = editor;
    }

    public override string Name { get { return name; } }

    public override string DisplayName { get { return name; } }

    public override object GetEditor(Type editorBaseType)
    {
        return editor;
    }
}

/// <summary>
/// Shows the color name at Index; a name picked from the drop-down is stored as its position.
/// </summary>
unsafe class ColorPropertyDescriptor : HostPropertyDescriptor
{
    private readonly ColorTypeConverter colors;

    /// <summary>
    /// The editor and the converter share one ColorTypeConverter, so the drop-down and the text
    /// conversion use the same name list.
    /// </summary>
    public ColorPropertyDescriptor(ColorTypeConverter colors)
        : base("Color", new ColorUITypeEditor(null, null, colors))
    {
        this.colors = colors;
    }

    public override TypeConverter Converter { get { return colors; } }

    public override Type PropertyType { get { return typeof(string); } }

    public override object GetValue(object component)
    {
        // The value shown is the name at the base class's Index, not a stored string.
        return colors.GetStandardValues(null)[Index];
    }

    public override void SetValue(object component, object value)
    {
        // findColorByName matches exactly and case-sensitively and returns -1 otherwise. An
        // unknown name leaves Index, and so the shown color, unchanged.
        int position = colors.findColorByName((string)value);
        if (position >= 0)
        {
            Index = position;
        }
    }
}

/// <summary>
/// Hands the grid a fixed property set, so the grid sees only these descriptors, not the members of
/// the class itself.
/// </summary>
class Entity : CustomTypeDescriptor
{
    private readonly PropertyDescriptorCollection properties;

    public Entity(PropertyDescriptorCollection properties)
    {
        this.properties = properties;
    }

    public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
        // The attribute filter is ignored, so all properties are always listed.
        return properties;
    }
}

unsafe static class Program
{
    [STAThread]
    static void Main()
    {
        // The converter outlives the form because Application.Run blocks until the form closes.
        // Once disposed, it offers no names.
        using (ColorTypeConverter colors = new ColorTypeConverter(null, new ArrayList { "Red", "Green", "Blue" }))
        {
            // Each property gets its own editor: a drop-down list for Vertex, a color list backed
            // by the converter, and a modal dialog for Text.
            Entity entity = new Entity(new PropertyDescriptorCollection(new PropertyDescriptor[] {
                new HostPropertyDescriptor("Vertex", new VertexListEditor()),
                new ColorPropertyDescriptor(colors),
                new HostPropertyDescriptor("Text", new EntPropStringDialogCallUITypeEditor(null, null)) }));
            Form form = new Form { Text = "Entity properties" };
            form.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = entity });
            Application.Run(form);
        }
    }
}
