/*
 * Xunit tests for the part library. The first test covers the color converter's name list and
 * exact lookup. The second drives the example's array editor through a fake editor service. The
 * third covers the base descriptor's stored value, its std::wstring string conversion and the
 * release of its pointers. The fourth checks how each editor asks to be shown in the grid.
 * EditorService stands in for both the service provider and the drop-down service, and acts out a
 * user's pick.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Xunit;

public unsafe class PartTests
{
    class EditorService : IServiceProvider, IWindowsFormsEditorService
    {
        public int Pick;
        public bool Closed;
        public string[] Items;

        /// <summary>
        /// Returns itself for every requested type, so the editor always finds
        /// IWindowsFormsEditorService here.
        /// </summary>
        public object GetService(Type serviceType) => this;

        /// <summary>
        /// Plays the user. It records the list as the editor filled it, then selects Pick as though
        /// it was clicked; -1 leaves nothing selected.
        /// </summary>
        public void DropDownControl(Control control)
        {
            ListBox list = (ListBox)control;
            Items = list.Items.Cast<string>().ToArray();
            list.SelectedIndex = Pick;
        }

        public void CloseDropDown() => Closed = true;

        public DialogResult ShowDialog(Form dialog) => DialogResult.None;
    }

    class TextDescriptor : EntityPropertyDescriptor
    {
        public TextDescriptor(ParamCoordinator* propertyData, IPropInteractionInterface* host) : base(propertyData, host)
        {
        }

        /// <summary>
        /// Both buffers hold "stale" before the call, so a passing round trip requires
        /// ConvertStringToWstr to replace the wstring's contents and ConvertStringToSB to replace
        /// the builder's text rather than append. With "" the result must come back fully empty.
        /// </summary>
        public string RoundTrip(string text)
        {
            std.wstring str = new std.wstring();
            ConvertStringToWstr(&str, "stale");
            ConvertStringToWstr(&str, text);
            StringBuilder result = new StringBuilder("stale");
            ConvertStringToSB(&str, result);
            // Frees the native buffer that the conversions filled.
            StdString.Clear(&str);
            return result.ToString();
        }

        /// <summary>
        /// Reads the base class's protected pointer fields directly.
        /// </summary>
        public bool HoldsPointers => m_propertyData != null || m_propInteractionInterface != null;
    }

    [Fact]
    public void ColorConverterOffersNamesInOrderAndFindsExactMatches()
    {
        // "Red" appears twice so the lookup's choice can be seen: it returns 0, the first match.
        // "green" gives -1, so matching is case-sensitive.
        ColorTypeConverter converter = new ColorTypeConverter(null, new ArrayList { "Red", "Green", "Red" });
        Assert.True(converter.GetStandardValuesSupported(null));
        Assert.Equal(new[] { "Red", "Green", "Red" }, converter.GetStandardValues(null).Cast<string>());
        Assert.Equal(0, converter.findColorByName("Red"));
        Assert.Equal(1, converter.findColorByName("Green"));
        Assert.Equal(-1, converter.findColorByName("green"));
        Assert.Equal(-1, converter.findColorByName("Blue"));

        // After Dispose the converter offers no names, and every lookup gives -1.
        converter.Dispose();
        Assert.Empty(converter.GetStandardValues(null));
        Assert.Equal(-1, converter.findColorByName("Red"));
    }

    [Fact]
    public void ArrayEditorGivesThePositionOfThePickedItem()
    {
        // The example's editor fills its list from std::wstring names.
        VertexListEditor editor = new VertexListEditor();
        // Pick 1 selects "Mid point", and EditValue is expected to return 2, the picked index plus
        // one. A ServiceContainer offers no editor service, so the value 7 comes back unchanged. A
        // pick of -1 gives 0.
        EditorService service = new EditorService { Pick = 1 };
        Assert.Equal(2, editor.EditValue(null, service, 7));
        Assert.Equal(new[] { "Start point", "Mid point", "End point" }, service.Items);
        Assert.True(service.Closed);
        Assert.Equal(7, editor.EditValue(null, new ServiceContainer(), 7));
        Assert.Equal(0, new VertexListEditor().EditValue(null, new EditorService { Pick = -1 }, 7));
    }

    [Fact]
    public void DescriptorKeepsItsValueAndCarriesText()
    {
        ParamCoordinator propertyData = new ParamCoordinator();
        IPropInteractionInterface host = new IPropInteractionInterface();
        // The pointers address locals of this method, so the descriptor must not outlive it.
        TextDescriptor descriptor = new TextDescriptor(&propertyData, &host);
        descriptor.SetValue(null, 5);
        Assert.Equal(5, descriptor.GetValue(null));
        // A new descriptor is writable, cannot be reset and asks for no serialization.
        Assert.False(descriptor.IsReadOnly || descriptor.CanResetValue(null) || descriptor.ShouldSerializeValue(null));

        // Non-ASCII characters check that the conversion keeps full UTF-16 chars, not only ASCII.
        Assert.Equal("Wall \u00c4\u03a9", descriptor.RoundTrip("Wall \u00c4\u03a9"));
        Assert.Equal("", descriptor.RoundTrip(""));

        Assert.True(descriptor.HoldsPointers);
        // After freeDescriptorData both pointers are null; the native objects themselves belong to
        // the test.
        descriptor.freeDescriptorData();
        Assert.False(descriptor.HoldsPointers);
    }

    [Fact]
    public void EditorsTellTheGridHowToShowThem()
    {
        Assert.Equal(UITypeEditorEditStyle.Modal, new EntPropStringDialogCallUITypeEditor(null, null).GetEditStyle(null));
        Assert.Equal(UITypeEditorEditStyle.DropDown, new VertexListEditor().GetEditStyle(null));
        // Paint support is reported even when the color list is empty.
        Assert.True(new ColorUITypeEditor(null, null, new ColorTypeConverter(null, new ArrayList())).GetPaintValueSupported(null));
    }
}
