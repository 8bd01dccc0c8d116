namespace VBA6Remover.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VBA6Remover.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string Program_CleanerProgress_Percent
        {
            get
            {
                return ResourceManager.GetString("Program_CleanerProgress_Percent", resourceCulture);
            }
        }

        internal static string Program_CleanerProgress_removal_failed
        {
            get
            {
                return ResourceManager.GetString("Program_CleanerProgress_removal_failed", resourceCulture);
            }
        }

        internal static string Program_DeleteVbiFiles_Cannot_delete_file
        {
            get
            {
                return ResourceManager.GetString("Program_DeleteVbiFiles_Cannot_delete_file", resourceCulture);
            }
        }

        internal static string Program_DeleteVbiFiles_File_deleted
        {
            get
            {
                return ResourceManager.GetString("Program_DeleteVbiFiles_File_deleted", resourceCulture);
            }
        }

        internal static string Program_Main_Author
        {
            get
            {
                return ResourceManager.GetString("Program_Main_Author", resourceCulture);
            }
        }

        internal static string Program_Main_Clean
        {
            get
            {
                return ResourceManager.GetString("Program_Main_Clean", resourceCulture);
            }
        }

        internal static string Program_Main_Copyright
        {
            get
            {
                return ResourceManager.GetString("Program_Main_Copyright", resourceCulture);
            }
        }

        internal static string Program_Main_Done
        {
            get
            {
                return ResourceManager.GetString("Program_Main_Done", resourceCulture);
            }
        }

        internal static string Program_Main_Failed_operations
        {
            get
            {
                return ResourceManager.GetString("Program_Main_Failed_operations", resourceCulture);
            }
        }

        internal static string Program_Main_Initialization
        {
            get
            {
                return ResourceManager.GetString("Program_Main_Initialization", resourceCulture);
            }
        }

        internal static string Program_Main_It_is_adviced_to_uninstall_IntelliCAD_and_create_a_restore_point_first__Press_any_button_to_continue
        {
            get
            {
                return ResourceManager.GetString("Program_Main_It_is_adviced_to_uninstall_IntelliCAD_and_create_a_restore_point_first__Press_any_button_to_continue", resourceCulture);
            }
        }

        internal static string Program_Main_Title
        {
            get
            {
                return ResourceManager.GetString("Program_Main_Title", resourceCulture);
            }
        }

        internal static string VBA
        {
            get
            {
                return ResourceManager.GetString("VBA", resourceCulture);
            }
        }
    }
}
