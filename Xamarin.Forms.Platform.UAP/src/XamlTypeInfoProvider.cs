using System;
using System.Collections.Generic;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media.Animation;

#pragma warning disable 1591
namespace Xamarin.Forms.Platform.UAP.Xamarin_Forms_Platform_UAP_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 14.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal class XamlTypeInfoProvider
    {
        /// <summary>
        /// Resolves a CLR type to its XAML type info, creating it on first request and caching it.
        /// Only types in _typeTable are known; any other type gives null, and null results are
        /// never cached, so an unknown type is looked up again on every call.
        /// </summary>
        public global::Windows.UI.Xaml.Markup.IXamlType GetXamlTypeByType(global::System.Type type)
        {
            // TryGetValue sets this to null on a miss, so it stays null when the type is not in
            // the table.
            global::Windows.UI.Xaml.Markup.IXamlType xamlType;
            if(_xamlTypeCacheByType.TryGetValue(type, out xamlType))
            {
                return xamlType;
            }
            
            // Matching is by Type identity, so a subclass of a listed type does not match and gets
            // null.
            int typeIndex = LookupTypeIndexByType(type);
            if(typeIndex != -1)
            {
                xamlType = CreateXamlType(typeIndex);
            }
            // Cache only after CreateXamlType returns. Creating a user type first resolves its
            // base type by name, and that call caches the base, so the base is always cached
            // before the derived type.
            if(xamlType != null)
            {
                // The entry is stored under both keys so that a later lookup by name or by Type
                // hits the cache. Dictionary.Add throws on a duplicate key, so each key must be
                // added at most once. This holds because a miss in one cache means a miss in the
                // other.
                _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
            }
            return xamlType;
        }

        /// <summary>
        /// Resolves a XAML type name to its type info. The name must match an entry in
        /// _typeNameTable exactly. Runtime names such as "Boolean" and "Object" are short; library
        /// types use full dotted names.
        /// </summary>
        public global::Windows.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName)
        {
            // Null and empty names return null without touching the tables or the caches.
            if(string.IsNullOrEmpty(typeName))
            {
                return null;
            }
            global::Windows.UI.Xaml.Markup.IXamlType xamlType;
            if(_xamlTypeCacheByName.TryGetValue(typeName, out xamlType))
            {
                return xamlType;
            }
            
            // The comparison is ordinal, so "boolean" does not match "Boolean".
            int typeIndex = LookupTypeIndexByName(typeName);
            if(typeIndex != -1)
            {
                xamlType = CreateXamlType(typeIndex);
            }
            // The name and Type caches are filled together, the same way as in GetXamlTypeByType.
            if(xamlType != null)
            {
                // The key is the created type's FullName, not the requested string. A name that
                // creates a type whose FullName differs would miss the cache again and call Add a
                // second time.
                _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
            }
            return xamlType;
        }
        
        /// <summary>
        /// Resolves a member by "Namespace.Type.Member", for example
        /// "Xamarin.Forms.Platform.UWP.StepperControl.Value". Unknown names return null and are not
        /// cached.
        /// </summary>
        public global::Windows.UI.Xaml.Markup.IXamlMember GetMemberByLongName(string longMemberName)
        {
            if(string.IsNullOrEmpty(longMemberName))
            {
                return null;
            }
            global::Windows.UI.Xaml.Markup.IXamlMember xamlMember;
            if(_xamlMembers.TryGetValue(longMemberName, out xamlMember))
            {
                return xamlMember;
            }

            // The member's declaring type is resolved, and so cached, before the member object is
            // built.
            xamlMember = CreateXamlMember(longMemberName);
            if(xamlMember != null)
            {
                // Only non-null members are cached, so a repeated failed lookup rebuilds nothing
                // but still goes through the whole switch.
                _xamlMembers.Add(longMemberName,xamlMember);
            }
            return xamlMember;
        }

        #region XamlTypeInfoProviderCaches
        /// <summary>
        /// The three caches are plain Dictionary instances with no locking, so this provider must
        /// be used from one thread at a time, such as the UI thread that parses XAML.
        /// </summary>
        private global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByName = new global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlType>();
        private global::System.Collections.Generic.Dictionary<global::System.Type, global::Windows.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByType = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Windows.UI.Xaml.Markup.IXamlType>();
        private global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlMember> _xamlMembers = new global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlMember>();
        #endregion
        
        
        /// <summary>
        /// Both tables are built lazily and together by InitTypeTables. Index i in _typeNameTable
        /// and _typeTable must name the same type, and CreateXamlType switches on that same index.
        /// </summary>
        private string[] _typeNameTable = null;
        private global::System.Type[] _typeTable = null;

        /// <summary>
        /// Fills the parallel name and Type tables with 49 entries, indexes 0 to 48. Adding a type
        /// means adding it to both tables at the same index, growing both arrays, and adding a case
        /// to CreateXamlType.
        /// </summary>
        private void InitTypeTables()
        {
            _typeNameTable = new string[49];
            _typeNameTable[0] = "Xamarin.Forms.Platform.UWP.FormsTextBox";
            _typeNameTable[1] = "Windows.UI.Xaml.Controls.TextBox";
            _typeNameTable[2] = "Windows.UI.Xaml.Media.Brush";
            // Built-in runtime types use short names ("Boolean", "String", "Object", "Double"),
            // and GetXamlTypeByName calls for base types must use the same spelling.
            _typeNameTable[3] = "Boolean";
            _typeNameTable[4] = "String";
            _typeNameTable[5] = "Xamarin.Forms.Platform.UWP.FormsCommandBar";
            _typeNameTable[6] = "Windows.UI.Xaml.Controls.CommandBar";
            _typeNameTable[7] = "Xamarin.Forms.Platform.UWP.TextAlignmentToHorizontalAlignmentConverter";
            _typeNameTable[8] = "Object";
            _typeNameTable[9] = "Xamarin.Forms.Platform.UWP.MasterDetailControl";
            _typeNameTable[10] = "Windows.UI.Xaml.Controls.Control";
            _typeNameTable[11] = "Windows.UI.Xaml.FrameworkElement";
            _typeNameTable[12] = "Windows.Foundation.Size";
            _typeNameTable[13] = "Windows.UI.Xaml.Visibility";
            _typeNameTable[14] = "Xamarin.Forms.PlatformConfiguration.WindowsSpecific.CollapseStyle";
            _typeNameTable[15] = "System.Enum";
            _typeNameTable[16] = "System.ValueType";
            _typeNameTable[17] = "Xamarin.Forms.PlatformConfiguration.WindowsSpecific.ToolbarPlacement";
            _typeNameTable[18] = "Double";
            _typeNameTable[19] = "Xamarin.Forms.Platform.UWP.PageControl";
            _typeNameTable[20] = "Windows.UI.Xaml.Controls.ContentControl";
            _typeNameTable[21] = "Windows.UI.Xaml.Thickness";
            _typeNameTable[22] = "Xamarin.Forms.Platform.UWP.FormsPresenter";
            _typeNameTable[23] = "Windows.UI.Xaml.Controls.ContentPresenter";
            _typeNameTable[24] = "Xamarin.Forms.Platform.UWP.CaseConverter";
            _typeNameTable[25] = "Xamarin.Forms.Platform.UWP.HeightConverter";
            _typeNameTable[26] = "Xamarin.Forms.Platform.UWP.CollapseWhenEmptyConverter";
            _typeNameTable[27] = "Xamarin.Forms.Platform.UWP.BoolToVisibilityConverter";
            _typeNameTable[28] = "Xamarin.Forms.Platform.UWP.PageToRenderedElementConverter";
            _typeNameTable[29] = "Xamarin.Forms.Platform.UWP.ImageConverter";
            _typeNameTable[30] = "Xamarin.Forms.Platform.UWP.ViewToRendererConverter";
            _typeNameTable[31] = "Xamarin.Forms.Platform.UWP.ColorConverter";
            _typeNameTable[32] = "Xamarin.Forms.Platform.UWP.HorizontalTextAlignmentConverter";
            _typeNameTable[33] = "Xamarin.Forms.Platform.UWP.KeyboardConverter";
            _typeNameTable[34] = "Xamarin.Forms.Platform.UWP.MasterBackgroundConverter";
            _typeNameTable[35] = "Xamarin.Forms.Platform.UWP.ListViewGroupStyleSelector";
            _typeNameTable[36] = "Windows.UI.Xaml.Controls.GroupStyleSelector";
            _typeNameTable[37] = "Xamarin.Forms.Platform.UWP.StepperControl";
            _typeNameTable[38] = "Xamarin.Forms.Platform.UWP.EntryCellTextBox";
            _typeNameTable[39] = "Xamarin.Forms.Platform.UWP.ListGroupHeaderPresenter";
            _typeNameTable[40] = "Xamarin.Forms.Platform.UWP.CellControl";
            _typeNameTable[41] = "Xamarin.Forms.Cell";
            _typeNameTable[42] = "Xamarin.Forms.Element";
            _typeNameTable[43] = "Xamarin.Forms.BindableObject";
            _typeNameTable[44] = "Xamarin.Forms.Platform.UWP.Resources";
            _typeNameTable[45] = "Windows.UI.Xaml.ResourceDictionary";
            _typeNameTable[46] = "Xamarin.Forms.Platform.UWP.FormsPivot";
            _typeNameTable[47] = "Windows.UI.Xaml.Controls.Pivot";
            _typeNameTable[48] = "Windows.UI.Xaml.Controls.ItemsControl";

            _typeTable = new global::System.Type[49];
            _typeTable[0] = typeof(global::Xamarin.Forms.Platform.UWP.FormsTextBox);
            _typeTable[1] = typeof(global::Windows.UI.Xaml.Controls.TextBox);
            _typeTable[2] = typeof(global::Windows.UI.Xaml.Media.Brush);
            // Entries hold the same Type objects that typeof yields everywhere else, which
            // LookupTypeIndexByType relies on for reference comparison.
            _typeTable[3] = typeof(bool);
            _typeTable[4] = typeof(string);
            _typeTable[5] = typeof(global::Xamarin.Forms.Platform.UWP.FormsCommandBar);
            _typeTable[6] = typeof(global::Windows.UI.Xaml.Controls.CommandBar);
            _typeTable[7] = typeof(global::Xamarin.Forms.Platform.UWP.TextAlignmentToHorizontalAlignmentConverter);
            _typeTable[8] = typeof(object);
            _typeTable[9] = typeof(global::Xamarin.Forms.Platform.UWP.MasterDetailControl);
            _typeTable[10] = typeof(global::Windows.UI.Xaml.Controls.Control);
            _typeTable[11] = typeof(global::Windows.UI.Xaml.FrameworkElement);
            _typeTable[12] = typeof(global::Windows.Foundation.Size);
            _typeTable[13] = typeof(global::Windows.UI.Xaml.Visibility);
            _typeTable[14] = typeof(global::Xamarin.Forms.PlatformConfiguration.WindowsSpecific.CollapseStyle);
            _typeTable[15] = typeof(global::System.Enum);
            _typeTable[16] = typeof(global::System.ValueType);
            _typeTable[17] = typeof(global::Xamarin.Forms.PlatformConfiguration.WindowsSpecific.ToolbarPlacement);
            _typeTable[18] = typeof(double);
            _typeTable[19] = typeof(global::Xamarin.Forms.Platform.UWP.PageControl);
            _typeTable[20] = typeof(global::Windows.UI.Xaml.Controls.ContentControl);
            _typeTable[21] = typeof(global::Windows.UI.Xaml.Thickness);
            _typeTable[22] = typeof(global::Xamarin.Forms.Platform.UWP.FormsPresenter);
            _typeTable[23] = typeof(global::Windows.UI.Xaml.Controls.ContentPresenter);
            _typeTable[24] = typeof(global::Xamarin.Forms.Platform.UWP.CaseConverter);
            _typeTable[25] = typeof(global::Xamarin.Forms.Platform.UWP.HeightConverter);
            _typeTable[26] = typeof(global::Xamarin.Forms.Platform.UWP.CollapseWhenEmptyConverter);
            _typeTable[27] = typeof(global::Xamarin.Forms.Platform.UWP.BoolToVisibilityConverter);
            _typeTable[28] = typeof(global::Xamarin.Forms.Platform.UWP.PageToRenderedElementConverter);
            _typeTable[29] = typeof(global::Xamarin.Forms.Platform.UWP.ImageConverter);
            _typeTable[30] = typeof(global::Xamarin.Forms.Platform.UWP.ViewToRendererConverter);
            _typeTable[31] = typeof(global::Xamarin.Forms.Platform.UWP.ColorConverter);
            _typeTable[32] = typeof(global::Xamarin.Forms.Platform.UWP.HorizontalTextAlignmentConverter);
            _typeTable[33] = typeof(global::Xamarin.Forms.Platform.UWP.KeyboardConverter);
            _typeTable[34] = typeof(global::Xamarin.Forms.Platform.UWP.MasterBackgroundConverter);
            _typeTable[35] = typeof(global::Xamarin.Forms.Platform.UWP.ListViewGroupStyleSelector);
            _typeTable[36] = typeof(global::Windows.UI.Xaml.Controls.GroupStyleSelector);
            _typeTable[37] = typeof(global::Xamarin.Forms.Platform.UWP.StepperControl);
            _typeTable[38] = typeof(global::Xamarin.Forms.Platform.UWP.EntryCellTextBox);
            _typeTable[39] = typeof(global::Xamarin.Forms.Platform.UWP.ListGroupHeaderPresenter);
            _typeTable[40] = typeof(global::Xamarin.Forms.Platform.UWP.CellControl);
            _typeTable[41] = typeof(global::Xamarin.Forms.Cell);
            _typeTable[42] = typeof(global::Xamarin.Forms.Element);
            _typeTable[43] = typeof(global::Xamarin.Forms.BindableObject);
            _typeTable[44] = typeof(global::Xamarin.Forms.Platform.UWP.Resources);
            _typeTable[45] = typeof(global::Windows.UI.Xaml.ResourceDictionary);
            _typeTable[46] = typeof(global::Xamarin.Forms.Platform.UWP.FormsPivot);
            _typeTable[47] = typeof(global::Windows.UI.Xaml.Controls.Pivot);
            _typeTable[48] = typeof(global::Windows.UI.Xaml.Controls.ItemsControl);
        }
        
        /// <summary>
        /// Linear scan of all 49 names, returning the first index whose name matches ordinally, or
        /// -1.
        /// </summary>
        private int LookupTypeIndexByName(string typeName)
        {
            // Only _typeNameTable is checked, but InitTypeTables fills both tables at once, so
            // _typeTable is ready too.
            if(_typeNameTable == null)
            {
                InitTypeTables();
            }
            for(int i=0; i<_typeNameTable.Length; i++)
            {
                if(string.CompareOrdinal(_typeNameTable[i], typeName) == 0)
                {
                   return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Linear scan comparing by reference. This works because the runtime keeps one Type object
        /// per loaded type. Returns -1 when the type is not listed.
        /// </summary>
        private int LookupTypeIndexByType(global::System.Type type)
        {
            if(_typeTable == null)
            {
                InitTypeTables();
            }
            for(int i=0; i<_typeTable.Length; i++)
            {
                if(object.ReferenceEquals(type, _typeTable[i]))
                {
                   return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Activators are the parameterless constructors the XAML parser calls to create elements.
        /// The number in each name is the type's table index.
        /// </summary>
        private object Activate_0_FormsTextBox()
        {
            return new global::Xamarin.Forms.Platform.UWP.FormsTextBox();
        }
        private object Activate_5_FormsCommandBar()
        {
            return new global::Xamarin.Forms.Platform.UWP.FormsCommandBar();
        }
        private object Activate_7_TextAlignmentToHorizontalAlignmentConverter()
        {
            return new global::Xamarin.Forms.Platform.UWP.TextAlignmentToHorizontalAlignmentConverter();
        }
        private object Activate_9_MasterDetailControl()
        {
            return new global::Xamarin.Forms.Platform.UWP.MasterDetailControl();
        }
        private object Activate_19_PageControl()
        {
            return new global::Xamarin.Forms.Platform.UWP.PageControl();
        }
        private object Activate_22_FormsPresenter()
        {
            return new global::Xamarin.Forms.Platform.UWP.FormsPresenter();
        }
        private object Activate_24_CaseConverter()
        {
            return new global::Xamarin.Forms.Platform.UWP.CaseConverter();
        }
        private object Activate_25_HeightConverter()
        {
            return new global::Xamarin.Forms.Platform.UWP.HeightConverter();
        }
        private object Activate_26_CollapseWhenEmptyConverter()
        {
            return new global::Xamarin.Forms.Platform.UWP.CollapseWhenEmptyConverter();
        }
        private object Activate_27_BoolToVisibilityConverter()
        {
            return new global::Xamarin.Forms.Platform.UWP.BoolToVisibilityConverter();
        }
        private object Activate_28_PageToRenderedElementConverter()
        {
            return new global::Xamarin.Forms.Platform.UWP.PageToRenderedElementConverter();
        }
        private object Activate_29_ImageConverter()
        {
            return new global::Xamarin.Forms.Platform.UWP.ImageConverter();
        }
        private object Activate_30_ViewToRendererConverter()
        {
            return new global::Xamarin.Forms.Platform.UWP.ViewToRendererConverter();
        }
        private object Activate_31_ColorConverter()
        {
            return new global::Xamarin.Forms.Platform.UWP.ColorConverter();
        }
        private object Activate_32_HorizontalTextAlignmentConverter()
        {
            return new global::Xamarin.Forms.Platform.UWP.HorizontalTextAlignmentConverter();
        }
        private object Activate_33_KeyboardConverter()
        {
            return new global::Xamarin.Forms.Platform.UWP.KeyboardConverter();
        }
        private object Activate_34_MasterBackgroundConverter()
        {
            return new global::Xamarin.Forms.Platform.UWP.MasterBackgroundConverter();
        }
        private object Activate_35_ListViewGroupStyleSelector()
        {
            return new global::Xamarin.Forms.Platform.UWP.ListViewGroupStyleSelector();
        }
        private object Activate_37_StepperControl()
        {
            return new global::Xamarin.Forms.Platform.UWP.StepperControl();
        }
        private object Activate_38_EntryCellTextBox()
        {
            return new global::Xamarin.Forms.Platform.UWP.EntryCellTextBox();
        }
        private object Activate_39_ListGroupHeaderPresenter()
        {
            return new global::Xamarin.Forms.Platform.UWP.ListGroupHeaderPresenter();
        }
        private object Activate_40_CellControl()
        {
            return new global::Xamarin.Forms.Platform.UWP.CellControl();
        }
        private object Activate_44_Resources()
        {
            return new global::Xamarin.Forms.Platform.UWP.Resources();
        }
        private object Activate_46_FormsPivot()
        {
            return new global::Xamarin.Forms.Platform.UWP.FormsPivot();
        }
        /// <summary>
        /// Adds one entry when XAML fills a Resources dictionary with keyed items. The instance
        /// must implement IDictionary&lt;object, object&gt;, which ResourceDictionary does;
        /// otherwise the cast throws InvalidCastException. The dictionary decides what happens on a
        /// duplicate key.
        /// </summary>
        private void MapAdd_44_Resources(object instance, object key, object item)
        {
              global::System.Collections.Generic.IDictionary<object, object> 
            collection = (global::System.Collections.Generic.IDictionary<object, object>)instance;
               object key_local = (object)key;
               object item_local = (object)item;
               collection.Add(key_local, item_local);
        }
        /// <summary>
        /// Builds the type info for one table index. typeIndex must be in 0..48: a larger index
        /// throws IndexOutOfRangeException when the tables are read, before the switch. Each case
        /// must describe the type at the same index in both tables.
        /// </summary>
        private global::Windows.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            // No default case exists, so an index without a case returns null.
            XamlSystemBaseType xamlType = null;
            string typeName = _typeNameTable[typeIndex];
            global::System.Type type = _typeTable[typeIndex];

            switch (typeIndex)
            {
            // User types resolve their base type by name first. That call creates and caches the
            // base if needed, so the chain up to a system base type is built on demand. For
            // example, index 0 pulls in index 1 (TextBox).
            case 0:
                // Only members named with AddMemberName are listed for this type. Each name must
                // have a matching "FullTypeName.Member" case in CreateXamlMember, or member lookup
                // returns null.
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.TextBox"));
                ((XamlUserType)xamlType).Activator = Activate_0_FormsTextBox;
                ((XamlUserType)xamlType).AddMemberName("ForegroundFocusBrush");
                ((XamlUserType)xamlType).AddMemberName("PlaceholderForegroundBrush");
                ((XamlUserType)xamlType).AddMemberName("PlaceholderForegroundFocusBrush");
                ((XamlUserType)xamlType).AddMemberName("BackgroundFocusBrush");
                ((XamlUserType)xamlType).AddMemberName("IsPassword");
                ((XamlUserType)xamlType).AddMemberName("Text");
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 1:
                // Platform and runtime types get XamlSystemBaseType, with no activator or member
                // list, because the XAML runtime already knows them.
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 2:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 3:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 4:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 5:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.CommandBar"));
                ((XamlUserType)xamlType).Activator = Activate_5_FormsCommandBar;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 6:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 7:
                // Converters derive directly from Object here and list no members unless they have
                // settable properties, such as CaseConverter and BoolToVisibilityConverter.
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                ((XamlUserType)xamlType).Activator = Activate_7_TextAlignmentToHorizontalAlignmentConverter;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 8:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 9:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Control"));
                ((XamlUserType)xamlType).Activator = Activate_9_MasterDetailControl;
                ((XamlUserType)xamlType).AddMemberName("ToolbarForeground");
                ((XamlUserType)xamlType).AddMemberName("Detail");
                ((XamlUserType)xamlType).AddMemberName("DetailSize");
                ((XamlUserType)xamlType).AddMemberName("DetailTitle");
                ((XamlUserType)xamlType).AddMemberName("DetailTitleVisibility");
                ((XamlUserType)xamlType).AddMemberName("IsPaneOpen");
                ((XamlUserType)xamlType).AddMemberName("Master");
                ((XamlUserType)xamlType).AddMemberName("MasterSize");
                ((XamlUserType)xamlType).AddMemberName("MasterTitle");
                ((XamlUserType)xamlType).AddMemberName("MasterTitleVisibility");
                ((XamlUserType)xamlType).AddMemberName("MasterToolbarVisibility");
                ((XamlUserType)xamlType).AddMemberName("ShouldShowSplitMode");
                ((XamlUserType)xamlType).AddMemberName("CollapseStyle");
                ((XamlUserType)xamlType).AddMemberName("ToolbarPlacement");
                ((XamlUserType)xamlType).AddMemberName("ContentTogglePaneButtonVisibility");
                ((XamlUserType)xamlType).AddMemberName("CollapsedPaneWidth");
                ((XamlUserType)xamlType).AddMemberName("ToolbarBackground");
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 10:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 11:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 12:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 13:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 14:
                // Enum types register each named value so XAML strings such as "Partial" can be
                // turned into the enum value. Names are matched as given here.
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                ((XamlUserType)xamlType).AddEnumValue("Full", global::Xamarin.Forms.PlatformConfiguration.WindowsSpecific.CollapseStyle.Full);
                ((XamlUserType)xamlType).AddEnumValue("Partial", global::Xamarin.Forms.PlatformConfiguration.WindowsSpecific.CollapseStyle.Partial);
                break;
                
            case 15:
                // System.Enum and System.ValueType appear only as base types in the enum chain
                // (CollapseStyle to Enum to ValueType to Object). They have no activator, so XAML
                // cannot create them.
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                break;
                
            case 16:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                break;
                
            case 17:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                ((XamlUserType)xamlType).AddEnumValue("Default", global::Xamarin.Forms.PlatformConfiguration.WindowsSpecific.ToolbarPlacement.Default);
                ((XamlUserType)xamlType).AddEnumValue("Top", global::Xamarin.Forms.PlatformConfiguration.WindowsSpecific.ToolbarPlacement.Top);
                ((XamlUserType)xamlType).AddEnumValue("Bottom", global::Xamarin.Forms.PlatformConfiguration.WindowsSpecific.ToolbarPlacement.Bottom);
                break;
                
            case 18:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 19:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.ContentControl"));
                ((XamlUserType)xamlType).Activator = Activate_19_PageControl;
                ((XamlUserType)xamlType).AddMemberName("BackButtonTitle");
                ((XamlUserType)xamlType).AddMemberName("ContentHeight");
                ((XamlUserType)xamlType).AddMemberName("ContentMargin");
                ((XamlUserType)xamlType).AddMemberName("ContentWidth");
                ((XamlUserType)xamlType).AddMemberName("InvisibleBackButtonCollapsed");
                ((XamlUserType)xamlType).AddMemberName("ToolbarBackground");
                ((XamlUserType)xamlType).AddMemberName("ToolbarPlacement");
                ((XamlUserType)xamlType).AddMemberName("ShowBackButton");
                ((XamlUserType)xamlType).AddMemberName("TitleVisibility");
                ((XamlUserType)xamlType).AddMemberName("TitleBrush");
                ((XamlUserType)xamlType).AddMemberName("TitleInset");
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 20:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 21:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 22:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.ContentPresenter"));
                ((XamlUserType)xamlType).Activator = Activate_22_FormsPresenter;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 23:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 24:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                ((XamlUserType)xamlType).Activator = Activate_24_CaseConverter;
                ((XamlUserType)xamlType).AddMemberName("ConvertToUpper");
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 25:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                ((XamlUserType)xamlType).Activator = Activate_25_HeightConverter;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 26:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                ((XamlUserType)xamlType).Activator = Activate_26_CollapseWhenEmptyConverter;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 27:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                ((XamlUserType)xamlType).Activator = Activate_27_BoolToVisibilityConverter;
                ((XamlUserType)xamlType).AddMemberName("FalseIsVisible");
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 28:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                ((XamlUserType)xamlType).Activator = Activate_28_PageToRenderedElementConverter;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 29:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                ((XamlUserType)xamlType).Activator = Activate_29_ImageConverter;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 30:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                ((XamlUserType)xamlType).Activator = Activate_30_ViewToRendererConverter;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 31:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                ((XamlUserType)xamlType).Activator = Activate_31_ColorConverter;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 32:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                ((XamlUserType)xamlType).Activator = Activate_32_HorizontalTextAlignmentConverter;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 33:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                ((XamlUserType)xamlType).Activator = Activate_33_KeyboardConverter;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 34:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                ((XamlUserType)xamlType).Activator = Activate_34_MasterBackgroundConverter;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 35:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.GroupStyleSelector"));
                ((XamlUserType)xamlType).Activator = Activate_35_ListViewGroupStyleSelector;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 36:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 37:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Control"));
                ((XamlUserType)xamlType).Activator = Activate_37_StepperControl;
                ((XamlUserType)xamlType).AddMemberName("Increment");
                ((XamlUserType)xamlType).AddMemberName("Maximum");
                ((XamlUserType)xamlType).AddMemberName("Minimum");
                ((XamlUserType)xamlType).AddMemberName("Value");
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 38:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.TextBox"));
                ((XamlUserType)xamlType).Activator = Activate_38_EntryCellTextBox;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 39:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.ContentPresenter"));
                ((XamlUserType)xamlType).Activator = Activate_39_ListGroupHeaderPresenter;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 40:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.ContentControl"));
                ((XamlUserType)xamlType).Activator = Activate_40_CellControl;
                ((XamlUserType)xamlType).AddMemberName("IsGroupHeader");
                ((XamlUserType)xamlType).AddMemberName("Cell");
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 41:
                // Cell is marked as a return-type stub and given no activator. It is known so that
                // CellControl.Cell can name its type, but XAML cannot create it.
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Xamarin.Forms.Element"));
                ((XamlUserType)xamlType).SetIsReturnTypeStub();
                break;
                
            case 42:
                // Element and BindableObject are listed only to complete Cell's base chain up to
                // Object, and they have no activator.
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Xamarin.Forms.BindableObject"));
                break;
                
            case 43:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                break;
                
            case 44:
                // Resources derives from ResourceDictionary and sets DictionaryAdd, so keyed
                // children in XAML go through MapAdd_44_Resources.
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.ResourceDictionary"));
                ((XamlUserType)xamlType).Activator = Activate_44_Resources;
                ((XamlUserType)xamlType).DictionaryAdd = MapAdd_44_Resources;
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 45:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 46:
                xamlType = 
                new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Pivot"));
                ((XamlUserType)xamlType).Activator = Activate_46_FormsPivot;
                ((XamlUserType)xamlType).AddMemberName("ToolbarBackground");
                ((XamlUserType)xamlType).AddMemberName("ToolbarForeground");
                ((XamlUserType)xamlType).AddMemberName("TitleVisibility");
                ((XamlUserType)xamlType).AddMemberName("ToolbarPlacement");
                ((XamlUserType)xamlType).SetIsLocalType();
                break;
                
            case 47:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            case 48:
                xamlType = 
                new XamlSystemBaseType(typeName, type);
                break;
                
            }
            return xamlType;
        }
        
        
        /// <summary>
        /// Getters return the property boxed as object; value types such as bool, double,
        /// Visibility and Size are boxed. The number in each name is a member index, separate from
        /// the type indexes.
        /// </summary>
        private object get_0_FormsTextBox_ForegroundFocusBrush(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsTextBox)instance;
            return that.ForegroundFocusBrush;
        }
        /// <summary>
        /// Setters cast Value to the property type. A wrong type throws InvalidCastException. Null
        /// is accepted for reference types such as Brush and string, but for value types such as
        /// bool, double, Thickness and enums, null makes the unboxing throw.
        /// </summary>
        private void set_0_FormsTextBox_ForegroundFocusBrush(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsTextBox)instance;
            that.ForegroundFocusBrush = (global::Windows.UI.Xaml.Media.Brush)Value;
        }
        private object get_1_FormsTextBox_PlaceholderForegroundBrush(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsTextBox)instance;
            return that.PlaceholderForegroundBrush;
        }
        private void set_1_FormsTextBox_PlaceholderForegroundBrush(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsTextBox)instance;
            that.PlaceholderForegroundBrush = (global::Windows.UI.Xaml.Media.Brush)Value;
        }
        private object get_2_FormsTextBox_PlaceholderForegroundFocusBrush(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsTextBox)instance;
            return that.PlaceholderForegroundFocusBrush;
        }
        private void set_2_FormsTextBox_PlaceholderForegroundFocusBrush(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsTextBox)instance;
            that.PlaceholderForegroundFocusBrush = (global::Windows.UI.Xaml.Media.Brush)Value;
        }
        private object get_3_FormsTextBox_BackgroundFocusBrush(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsTextBox)instance;
            return that.BackgroundFocusBrush;
        }
        private void set_3_FormsTextBox_BackgroundFocusBrush(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsTextBox)instance;
            that.BackgroundFocusBrush = (global::Windows.UI.Xaml.Media.Brush)Value;
        }
        private object get_4_FormsTextBox_IsPassword(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsTextBox)instance;
            return that.IsPassword;
        }
        private void set_4_FormsTextBox_IsPassword(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsTextBox)instance;
            that.IsPassword = (bool)Value;
        }
        private object get_5_FormsTextBox_Text(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsTextBox)instance;
            return that.Text;
        }
        private void set_5_FormsTextBox_Text(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsTextBox)instance;
            that.Text = (string)Value;
        }
        private object get_6_MasterDetailControl_ToolbarForeground(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.ToolbarForeground;
        }
        private void set_6_MasterDetailControl_ToolbarForeground(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.ToolbarForeground = (global::Windows.UI.Xaml.Media.Brush)Value;
        }
        private object get_7_MasterDetailControl_Detail(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.Detail;
        }
        private void set_7_MasterDetailControl_Detail(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.Detail = (global::Windows.UI.Xaml.FrameworkElement)Value;
        }
        /// <summary>
        /// DetailSize has a getter only; its member is marked read-only in CreateXamlMember and has
        /// no setter.
        /// </summary>
        private object get_8_MasterDetailControl_DetailSize(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.DetailSize;
        }
        private object get_9_MasterDetailControl_DetailTitle(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.DetailTitle;
        }
        private void set_9_MasterDetailControl_DetailTitle(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.DetailTitle = (string)Value;
        }
        private object get_10_MasterDetailControl_DetailTitleVisibility(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.DetailTitleVisibility;
        }
        private void set_10_MasterDetailControl_DetailTitleVisibility(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.DetailTitleVisibility = (global::Windows.UI.Xaml.Visibility)Value;
        }
        private object get_11_MasterDetailControl_IsPaneOpen(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.IsPaneOpen;
        }
        private void set_11_MasterDetailControl_IsPaneOpen(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.IsPaneOpen = (bool)Value;
        }
        private object get_12_MasterDetailControl_Master(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.Master;
        }
        private void set_12_MasterDetailControl_Master(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.Master = (global::Windows.UI.Xaml.FrameworkElement)Value;
        }
        /// <summary>
        /// MasterSize has a getter only, like DetailSize.
        /// </summary>
        private object get_13_MasterDetailControl_MasterSize(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.MasterSize;
        }
        private object get_14_MasterDetailControl_MasterTitle(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.MasterTitle;
        }
        private void set_14_MasterDetailControl_MasterTitle(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.MasterTitle = (string)Value;
        }
        private object get_15_MasterDetailControl_MasterTitleVisibility(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.MasterTitleVisibility;
        }
        private void set_15_MasterDetailControl_MasterTitleVisibility(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.MasterTitleVisibility = (global::Windows.UI.Xaml.Visibility)Value;
        }
        private object get_16_MasterDetailControl_MasterToolbarVisibility(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.MasterToolbarVisibility;
        }
        private void set_16_MasterDetailControl_MasterToolbarVisibility(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.MasterToolbarVisibility = (global::Windows.UI.Xaml.Visibility)Value;
        }
        private object get_17_MasterDetailControl_ShouldShowSplitMode(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.ShouldShowSplitMode;
        }
        private void set_17_MasterDetailControl_ShouldShowSplitMode(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.ShouldShowSplitMode = (bool)Value;
        }
        private object get_18_MasterDetailControl_CollapseStyle(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.CollapseStyle;
        }
        private void set_18_MasterDetailControl_CollapseStyle(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.CollapseStyle = (global::Xamarin.Forms.PlatformConfiguration.WindowsSpecific.CollapseStyle)Value;
        }
        private object get_19_MasterDetailControl_ToolbarPlacement(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.ToolbarPlacement;
        }
        private void set_19_MasterDetailControl_ToolbarPlacement(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.ToolbarPlacement = (global::Xamarin.Forms.PlatformConfiguration.WindowsSpecific.ToolbarPlacement)Value;
        }
        private object get_20_MasterDetailControl_ContentTogglePaneButtonVisibility(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.ContentTogglePaneButtonVisibility;
        }
        private void set_20_MasterDetailControl_ContentTogglePaneButtonVisibility(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.ContentTogglePaneButtonVisibility = (global::Windows.UI.Xaml.Visibility)Value;
        }
        private object get_21_MasterDetailControl_CollapsedPaneWidth(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.CollapsedPaneWidth;
        }
        private void set_21_MasterDetailControl_CollapsedPaneWidth(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.CollapsedPaneWidth = (double)Value;
        }
        private object get_22_MasterDetailControl_ToolbarBackground(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            return that.ToolbarBackground;
        }
        private void set_22_MasterDetailControl_ToolbarBackground(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.MasterDetailControl)instance;
            that.ToolbarBackground = (global::Windows.UI.Xaml.Media.Brush)Value;
        }
        private object get_23_PageControl_BackButtonTitle(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            return that.BackButtonTitle;
        }
        private void set_23_PageControl_BackButtonTitle(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            that.BackButtonTitle = (string)Value;
        }
        /// <summary>
        /// ContentHeight and ContentWidth have getters only and are marked read-only.
        /// </summary>
        private object get_24_PageControl_ContentHeight(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            return that.ContentHeight;
        }
        private object get_25_PageControl_ContentMargin(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            return that.ContentMargin;
        }
        private void set_25_PageControl_ContentMargin(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            that.ContentMargin = (global::Windows.UI.Xaml.Thickness)Value;
        }
        private object get_26_PageControl_ContentWidth(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            return that.ContentWidth;
        }
        private object get_27_PageControl_InvisibleBackButtonCollapsed(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            return that.InvisibleBackButtonCollapsed;
        }
        private void set_27_PageControl_InvisibleBackButtonCollapsed(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            that.InvisibleBackButtonCollapsed = (bool)Value;
        }
        private object get_28_PageControl_ToolbarBackground(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            return that.ToolbarBackground;
        }
        private void set_28_PageControl_ToolbarBackground(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            that.ToolbarBackground = (global::Windows.UI.Xaml.Media.Brush)Value;
        }
        private object get_29_PageControl_ToolbarPlacement(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            return that.ToolbarPlacement;
        }
        private void set_29_PageControl_ToolbarPlacement(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            that.ToolbarPlacement = (global::Xamarin.Forms.PlatformConfiguration.WindowsSpecific.ToolbarPlacement)Value;
        }
        private object get_30_PageControl_ShowBackButton(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            return that.ShowBackButton;
        }
        private void set_30_PageControl_ShowBackButton(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            that.ShowBackButton = (bool)Value;
        }
        private object get_31_PageControl_TitleVisibility(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            return that.TitleVisibility;
        }
        private void set_31_PageControl_TitleVisibility(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            that.TitleVisibility = (global::Windows.UI.Xaml.Visibility)Value;
        }
        private object get_32_PageControl_TitleBrush(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            return that.TitleBrush;
        }
        private void set_32_PageControl_TitleBrush(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            that.TitleBrush = (global::Windows.UI.Xaml.Media.Brush)Value;
        }
        private object get_33_PageControl_TitleInset(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            return that.TitleInset;
        }
        private void set_33_PageControl_TitleInset(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.PageControl)instance;
            that.TitleInset = (double)Value;
        }
        private object get_34_CaseConverter_ConvertToUpper(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.CaseConverter)instance;
            return that.ConvertToUpper;
        }
        private void set_34_CaseConverter_ConvertToUpper(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.CaseConverter)instance;
            that.ConvertToUpper = (bool)Value;
        }
        private object get_35_BoolToVisibilityConverter_FalseIsVisible(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.BoolToVisibilityConverter)instance;
            return that.FalseIsVisible;
        }
        private void set_35_BoolToVisibilityConverter_FalseIsVisible(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.BoolToVisibilityConverter)instance;
            that.FalseIsVisible = (bool)Value;
        }
        private object get_36_StepperControl_Increment(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.StepperControl)instance;
            return that.Increment;
        }
        private void set_36_StepperControl_Increment(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.StepperControl)instance;
            that.Increment = (double)Value;
        }
        private object get_37_StepperControl_Maximum(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.StepperControl)instance;
            return that.Maximum;
        }
        private void set_37_StepperControl_Maximum(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.StepperControl)instance;
            that.Maximum = (double)Value;
        }
        private object get_38_StepperControl_Minimum(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.StepperControl)instance;
            return that.Minimum;
        }
        private void set_38_StepperControl_Minimum(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.StepperControl)instance;
            that.Minimum = (double)Value;
        }
        private object get_39_StepperControl_Value(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.StepperControl)instance;
            return that.Value;
        }
        private void set_39_StepperControl_Value(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.StepperControl)instance;
            that.Value = (double)Value;
        }
        private object get_40_CellControl_IsGroupHeader(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.CellControl)instance;
            return that.IsGroupHeader;
        }
        private void set_40_CellControl_IsGroupHeader(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.CellControl)instance;
            that.IsGroupHeader = (bool)Value;
        }
        private object get_41_CellControl_Cell(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.CellControl)instance;
            return that.Cell;
        }
        private void set_41_CellControl_Cell(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.CellControl)instance;
            that.Cell = (global::Xamarin.Forms.Cell)Value;
        }
        private object get_42_FormsPivot_ToolbarBackground(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsPivot)instance;
            return that.ToolbarBackground;
        }
        private void set_42_FormsPivot_ToolbarBackground(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsPivot)instance;
            that.ToolbarBackground = (global::Windows.UI.Xaml.Media.Brush)Value;
        }
        private object get_43_FormsPivot_ToolbarForeground(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsPivot)instance;
            return that.ToolbarForeground;
        }
        private void set_43_FormsPivot_ToolbarForeground(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsPivot)instance;
            that.ToolbarForeground = (global::Windows.UI.Xaml.Media.Brush)Value;
        }
        private object get_44_FormsPivot_TitleVisibility(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsPivot)instance;
            return that.TitleVisibility;
        }
        private void set_44_FormsPivot_TitleVisibility(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsPivot)instance;
            that.TitleVisibility = (global::Windows.UI.Xaml.Visibility)Value;
        }
        private object get_45_FormsPivot_ToolbarPlacement(object instance)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsPivot)instance;
            return that.ToolbarPlacement;
        }
        private void set_45_FormsPivot_ToolbarPlacement(object instance, object Value)
        {
            var that = (global::Xamarin.Forms.Platform.UWP.FormsPivot)instance;
            that.ToolbarPlacement = (global::Xamarin.Forms.PlatformConfiguration.WindowsSpecific.ToolbarPlacement)Value;
        }

        /// <summary>
        /// Builds member info for one "Namespace.Type.Member" name, matched case-sensitively by the
        /// switch. Names not listed return null.
        /// </summary>
        private global::Windows.UI.Xaml.Markup.IXamlMember CreateXamlMember(string longMemberName)
        {
            // Stays null when no case matches, which GetMemberByLongName treats as not found.
            XamlMember xamlMember = null;
            XamlUserType xamlMember_xamlUserType;

            switch(longMemberName)
            {
            case "Xamarin.Forms.Platform.UWP.FormsTextBox.ForegroundFocusBrush":
                // Looking up the declaring type first makes sure it is created and cached. The
                // cast assumes a XamlUserType, which holds for every declaring type used here.
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.FormsTextBox");
                // The second argument is the member's type name. It is resolved through
                // GetXamlTypeByName, so it must match a table name exactly, for example "Boolean",
                // not "System.Boolean".
                xamlMember = new XamlMember(this, "ForegroundFocusBrush", "Windows.UI.Xaml.Media.Brush");
                // Members marked as dependency properties can be bound and styled by the XAML
                // runtime; members without the mark are set only through the setter.
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_0_FormsTextBox_ForegroundFocusBrush;
                xamlMember.Setter = set_0_FormsTextBox_ForegroundFocusBrush;
                break;
                
            case "Xamarin.Forms.Platform.UWP.FormsTextBox.PlaceholderForegroundBrush":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.FormsTextBox");
                xamlMember = new XamlMember(this, "PlaceholderForegroundBrush", "Windows.UI.Xaml.Media.Brush");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_1_FormsTextBox_PlaceholderForegroundBrush;
                xamlMember.Setter = set_1_FormsTextBox_PlaceholderForegroundBrush;
                break;
                
            case "Xamarin.Forms.Platform.UWP.FormsTextBox.PlaceholderForegroundFocusBrush":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.FormsTextBox");
                xamlMember = new XamlMember(this, "PlaceholderForegroundFocusBrush", "Windows.UI.Xaml.Media.Brush");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_2_FormsTextBox_PlaceholderForegroundFocusBrush;
                xamlMember.Setter = set_2_FormsTextBox_PlaceholderForegroundFocusBrush;
                break;
                
            case "Xamarin.Forms.Platform.UWP.FormsTextBox.BackgroundFocusBrush":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.FormsTextBox");
                xamlMember = new XamlMember(this, "BackgroundFocusBrush", "Windows.UI.Xaml.Media.Brush");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_3_FormsTextBox_BackgroundFocusBrush;
                xamlMember.Setter = set_3_FormsTextBox_BackgroundFocusBrush;
                break;
                
            case "Xamarin.Forms.Platform.UWP.FormsTextBox.IsPassword":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.FormsTextBox");
                xamlMember = new XamlMember(this, "IsPassword", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_4_FormsTextBox_IsPassword;
                xamlMember.Setter = set_4_FormsTextBox_IsPassword;
                break;
                
            case "Xamarin.Forms.Platform.UWP.FormsTextBox.Text":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.FormsTextBox");
                xamlMember = new XamlMember(this, "Text", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_5_FormsTextBox_Text;
                xamlMember.Setter = set_5_FormsTextBox_Text;
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.ToolbarForeground":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "ToolbarForeground", "Windows.UI.Xaml.Media.Brush");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_6_MasterDetailControl_ToolbarForeground;
                xamlMember.Setter = set_6_MasterDetailControl_ToolbarForeground;
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.Detail":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "Detail", "Windows.UI.Xaml.FrameworkElement");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_7_MasterDetailControl_Detail;
                xamlMember.Setter = set_7_MasterDetailControl_Detail;
                break;
                
            // Read-only member: only a getter is assigned, and XAML cannot set it.
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.DetailSize":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "DetailSize", "Windows.Foundation.Size");
                xamlMember.Getter = get_8_MasterDetailControl_DetailSize;
                xamlMember.SetIsReadOnly();
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.DetailTitle":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "DetailTitle", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_9_MasterDetailControl_DetailTitle;
                xamlMember.Setter = set_9_MasterDetailControl_DetailTitle;
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.DetailTitleVisibility":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "DetailTitleVisibility", "Windows.UI.Xaml.Visibility");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_10_MasterDetailControl_DetailTitleVisibility;
                xamlMember.Setter = set_10_MasterDetailControl_DetailTitleVisibility;
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.IsPaneOpen":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "IsPaneOpen", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_11_MasterDetailControl_IsPaneOpen;
                xamlMember.Setter = set_11_MasterDetailControl_IsPaneOpen;
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.Master":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "Master", "Windows.UI.Xaml.FrameworkElement");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_12_MasterDetailControl_Master;
                xamlMember.Setter = set_12_MasterDetailControl_Master;
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.MasterSize":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "MasterSize", "Windows.Foundation.Size");
                xamlMember.Getter = get_13_MasterDetailControl_MasterSize;
                xamlMember.SetIsReadOnly();
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.MasterTitle":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "MasterTitle", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_14_MasterDetailControl_MasterTitle;
                xamlMember.Setter = set_14_MasterDetailControl_MasterTitle;
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.MasterTitleVisibility":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "MasterTitleVisibility", "Windows.UI.Xaml.Visibility");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_15_MasterDetailControl_MasterTitleVisibility;
                xamlMember.Setter = set_15_MasterDetailControl_MasterTitleVisibility;
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.MasterToolbarVisibility":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "MasterToolbarVisibility", "Windows.UI.Xaml.Visibility");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_16_MasterDetailControl_MasterToolbarVisibility;
                xamlMember.Setter = set_16_MasterDetailControl_MasterToolbarVisibility;
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.ShouldShowSplitMode":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "ShouldShowSplitMode", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_17_MasterDetailControl_ShouldShowSplitMode;
                xamlMember.Setter = set_17_MasterDetailControl_ShouldShowSplitMode;
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.CollapseStyle":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "CollapseStyle", "Xamarin.Forms.PlatformConfiguration.WindowsSpecific.CollapseStyle");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_18_MasterDetailControl_CollapseStyle;
                xamlMember.Setter = set_18_MasterDetailControl_CollapseStyle;
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.ToolbarPlacement":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                // ToolbarPlacement is registered without the dependency-property mark here, unlike
                // most control members, on MasterDetailControl, PageControl and FormsPivot alike.
                xamlMember = new XamlMember(this, "ToolbarPlacement", "Xamarin.Forms.PlatformConfiguration.WindowsSpecific.ToolbarPlacement");
                xamlMember.Getter = get_19_MasterDetailControl_ToolbarPlacement;
                xamlMember.Setter = set_19_MasterDetailControl_ToolbarPlacement;
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.ContentTogglePaneButtonVisibility":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "ContentTogglePaneButtonVisibility", "Windows.UI.Xaml.Visibility");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_20_MasterDetailControl_ContentTogglePaneButtonVisibility;
                xamlMember.Setter = set_20_MasterDetailControl_ContentTogglePaneButtonVisibility;
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.CollapsedPaneWidth":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "CollapsedPaneWidth", "Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_21_MasterDetailControl_CollapsedPaneWidth;
                xamlMember.Setter = set_21_MasterDetailControl_CollapsedPaneWidth;
                break;
                
            case "Xamarin.Forms.Platform.UWP.MasterDetailControl.ToolbarBackground":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.MasterDetailControl");
                xamlMember = new XamlMember(this, "ToolbarBackground", "Windows.UI.Xaml.Media.Brush");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_22_MasterDetailControl_ToolbarBackground;
                xamlMember.Setter = set_22_MasterDetailControl_ToolbarBackground;
                break;
                
            case "Xamarin.Forms.Platform.UWP.PageControl.BackButtonTitle":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.PageControl");
                xamlMember = new XamlMember(this, "BackButtonTitle", "String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_23_PageControl_BackButtonTitle;
                xamlMember.Setter = set_23_PageControl_BackButtonTitle;
                break;
                
            case "Xamarin.Forms.Platform.UWP.PageControl.ContentHeight":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.PageControl");
                xamlMember = new XamlMember(this, "ContentHeight", "Double");
                xamlMember.Getter = get_24_PageControl_ContentHeight;
                xamlMember.SetIsReadOnly();
                break;
                
            case "Xamarin.Forms.Platform.UWP.PageControl.ContentMargin":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.PageControl");
                xamlMember = new XamlMember(this, "ContentMargin", "Windows.UI.Xaml.Thickness");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_25_PageControl_ContentMargin;
                xamlMember.Setter = set_25_PageControl_ContentMargin;
                break;
                
            case "Xamarin.Forms.Platform.UWP.PageControl.ContentWidth":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.PageControl");
                xamlMember = new XamlMember(this, "ContentWidth", "Double");
                xamlMember.Getter = get_26_PageControl_ContentWidth;
                xamlMember.SetIsReadOnly();
                break;
                
            case "Xamarin.Forms.Platform.UWP.PageControl.InvisibleBackButtonCollapsed":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.PageControl");
                xamlMember = new XamlMember(this, "InvisibleBackButtonCollapsed", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_27_PageControl_InvisibleBackButtonCollapsed;
                xamlMember.Setter = set_27_PageControl_InvisibleBackButtonCollapsed;
                break;
                
            case "Xamarin.Forms.Platform.UWP.PageControl.ToolbarBackground":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.PageControl");
                xamlMember = new XamlMember(this, "ToolbarBackground", "Windows.UI.Xaml.Media.Brush");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_28_PageControl_ToolbarBackground;
                xamlMember.Setter = set_28_PageControl_ToolbarBackground;
                break;
                
            case "Xamarin.Forms.Platform.UWP.PageControl.ToolbarPlacement":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.PageControl");
                xamlMember = new XamlMember(this, "ToolbarPlacement", "Xamarin.Forms.PlatformConfiguration.WindowsSpecific.ToolbarPlacement");
                xamlMember.Getter = get_29_PageControl_ToolbarPlacement;
                xamlMember.Setter = set_29_PageControl_ToolbarPlacement;
                break;
                
            case "Xamarin.Forms.Platform.UWP.PageControl.ShowBackButton":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.PageControl");
                xamlMember = new XamlMember(this, "ShowBackButton", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_30_PageControl_ShowBackButton;
                xamlMember.Setter = set_30_PageControl_ShowBackButton;
                break;
                
            case "Xamarin.Forms.Platform.UWP.PageControl.TitleVisibility":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.PageControl");
                xamlMember = new XamlMember(this, "TitleVisibility", "Windows.UI.Xaml.Visibility");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_31_PageControl_TitleVisibility;
                xamlMember.Setter = set_31_PageControl_TitleVisibility;
                break;
                
            case "Xamarin.Forms.Platform.UWP.PageControl.TitleBrush":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.PageControl");
                xamlMember = new XamlMember(this, "TitleBrush", "Windows.UI.Xaml.Media.Brush");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_32_PageControl_TitleBrush;
                xamlMember.Setter = set_32_PageControl_TitleBrush;
                break;
                
            case "Xamarin.Forms.Platform.UWP.PageControl.TitleInset":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.PageControl");
                xamlMember = new XamlMember(this, "TitleInset", "Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_33_PageControl_TitleInset;
                xamlMember.Setter = set_33_PageControl_TitleInset;
                break;
                
            // Converter properties are plain properties with getter and setter and no
            // dependency-property mark, because converters here derive from Object.
            case "Xamarin.Forms.Platform.UWP.CaseConverter.ConvertToUpper":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.CaseConverter");
                xamlMember = new XamlMember(this, "ConvertToUpper", "Boolean");
                xamlMember.Getter = get_34_CaseConverter_ConvertToUpper;
                xamlMember.Setter = set_34_CaseConverter_ConvertToUpper;
                break;
                
            case "Xamarin.Forms.Platform.UWP.BoolToVisibilityConverter.FalseIsVisible":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.BoolToVisibilityConverter");
                xamlMember = new XamlMember(this, "FalseIsVisible", "Boolean");
                xamlMember.Getter = get_35_BoolToVisibilityConverter_FalseIsVisible;
                xamlMember.Setter = set_35_BoolToVisibilityConverter_FalseIsVisible;
                break;
                
            case "Xamarin.Forms.Platform.UWP.StepperControl.Increment":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.StepperControl");
                xamlMember = new XamlMember(this, "Increment", "Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_36_StepperControl_Increment;
                xamlMember.Setter = set_36_StepperControl_Increment;
                break;
                
            case "Xamarin.Forms.Platform.UWP.StepperControl.Maximum":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.StepperControl");
                xamlMember = new XamlMember(this, "Maximum", "Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_37_StepperControl_Maximum;
                xamlMember.Setter = set_37_StepperControl_Maximum;
                break;
                
            case "Xamarin.Forms.Platform.UWP.StepperControl.Minimum":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.StepperControl");
                xamlMember = new XamlMember(this, "Minimum", "Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_38_StepperControl_Minimum;
                xamlMember.Setter = set_38_StepperControl_Minimum;
                break;
                
            case "Xamarin.Forms.Platform.UWP.StepperControl.Value":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.StepperControl");
                xamlMember = new XamlMember(this, "Value", "Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_39_StepperControl_Value;
                xamlMember.Setter = set_39_StepperControl_Value;
                break;
                
            case "Xamarin.Forms.Platform.UWP.CellControl.IsGroupHeader":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.CellControl");
                xamlMember = new XamlMember(this, "IsGroupHeader", "Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_40_CellControl_IsGroupHeader;
                xamlMember.Setter = set_40_CellControl_IsGroupHeader;
                break;
                
            case "Xamarin.Forms.Platform.UWP.CellControl.Cell":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.CellControl");
                // The member type "Xamarin.Forms.Cell" resolves to the return-type stub at index
                // 41.
                xamlMember = new XamlMember(this, "Cell", "Xamarin.Forms.Cell");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_41_CellControl_Cell;
                xamlMember.Setter = set_41_CellControl_Cell;
                break;
                
            case "Xamarin.Forms.Platform.UWP.FormsPivot.ToolbarBackground":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.FormsPivot");
                xamlMember = new XamlMember(this, "ToolbarBackground", "Windows.UI.Xaml.Media.Brush");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_42_FormsPivot_ToolbarBackground;
                xamlMember.Setter = set_42_FormsPivot_ToolbarBackground;
                break;
                
            case "Xamarin.Forms.Platform.UWP.FormsPivot.ToolbarForeground":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.FormsPivot");
                xamlMember = new XamlMember(this, "ToolbarForeground", "Windows.UI.Xaml.Media.Brush");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_43_FormsPivot_ToolbarForeground;
                xamlMember.Setter = set_43_FormsPivot_ToolbarForeground;
                break;
                
            case "Xamarin.Forms.Platform.UWP.FormsPivot.TitleVisibility":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.FormsPivot");
                xamlMember = new XamlMember(this, "TitleVisibility", "Windows.UI.Xaml.Visibility");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_44_FormsPivot_TitleVisibility;
                xamlMember.Setter = set_44_FormsPivot_TitleVisibility;
                break;
                
            case "Xamarin.Forms.Platform.UWP.FormsPivot.ToolbarPlacement":
                xamlMember_xamlUserType = (XamlUserType)GetXamlTypeByName("Xamarin.Forms.Platform.UWP.FormsPivot");
                xamlMember = new XamlMember(this, "ToolbarPlacement", "Xamarin.Forms.PlatformConfiguration.WindowsSpecific.ToolbarPlacement");
                xamlMember.Getter = get_45_FormsPivot_ToolbarPlacement;
                xamlMember.Setter = set_45_FormsPivot_ToolbarPlacement;
                break;
                
            }
            return xamlMember;
        }
    }
}

#pragma warning restore 1591
