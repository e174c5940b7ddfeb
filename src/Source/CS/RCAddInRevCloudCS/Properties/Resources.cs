/*
 * Typed access to the localized strings used for the command name, parameter names, descriptions
 * and list items in AppAddIn. A single ResourceManager over the
 * "RCAddInRevCloudCS.Properties.Resources" resources of this assembly is created on first use and
 * kept. Each string property asks it for the key with the same name, using the Culture override.
 * Satellite assemblies for other cultures are located by the runtime, falling back to AppAddIn's
 * AssemblyResolve handler when that lookup fails.
 */
namespace RCAddInRevCloudCS.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスを使って自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行しなおしてください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Cached manager, null until ResourceManager is first read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture override passed to every lookup. While it is null, ResourceManager uses the
        /// current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Creates the manager once and reuses it for every later property read.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource name, or every lookup below
                    // finds nothing.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RCAddInRevCloudCS.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            // Setting this changes the language of every string read afterward, such as the list
            // items AddParameters copies into the command parameters.
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CloudTypeBSplineMountain {
            get {
                // Used as the third cloud type item, which maps to DeformType.BSpline.
                return ResourceManager.GetString("CloudTypeBSplineMountain", resourceCulture);
            }
        }
        
        internal static string CloudTypeBSplineWave {
            get {
                return ResourceManager.GetString("CloudTypeBSplineWave", resourceCulture);
            }
        }
        
        internal static string CloudTypeParameterDescription {
            get {
                return ResourceManager.GetString("CloudTypeParameterDescription", resourceCulture);
            }
        }
        
        internal static string CloudTypeParameterName {
            get {
                return ResourceManager.GetString("CloudTypeParameterName", resourceCulture);
            }
        }
        
        internal static string CloudTypeSemicircle {
            get {
                return ResourceManager.GetString("CloudTypeSemicircle", resourceCulture);
            }
        }
        
        internal static string CloudTypeTriangle {
            get {
                return ResourceManager.GetString("CloudTypeTriangle", resourceCulture);
            }
        }
        
        internal static string CommandName {
            get {
                // The same string names both the macro and the command registered in
                // AppAddIn_Startup.
                return ResourceManager.GetString("CommandName", resourceCulture);
            }
        }
        
        internal static string DirectionParameterDescription {
            get {
                return ResourceManager.GetString("DirectionParameterDescription", resourceCulture);
            }
        }
        
        internal static string DirectionParameterName {
            get {
                return ResourceManager.GetString("DirectionParameterName", resourceCulture);
            }
        }
        
        internal static string DirectionTypeLeft {
            get {
                return ResourceManager.GetString("DirectionTypeLeft", resourceCulture);
            }
        }
        
        internal static string DirectionTypeRight {
            // Listed first among the directions, so choosing it gives reverse false in
            // command_ParameterChanged.
            get {
                return ResourceManager.GetString("DirectionTypeRight", resourceCulture);
            }
        }
        
        internal static string GroupingParameterDescription {
            get {
                return ResourceManager.GetString("GroupingParameterDescription", resourceCulture);
            }
        }
        
        internal static string GroupingParameterName {
            get {
                return ResourceManager.GetString("GroupingParameterName", resourceCulture);
            }
        }
        
        internal static string GroupingTypeNo {
            get {
                return ResourceManager.GetString("GroupingTypeNo", resourceCulture);
            }
        }
        
        internal static string GroupingTypeYes {
            // Listed first among the grouping options, so choosing it makes
            // command_ParameterChanged group the generated shapes.
            get {
                return ResourceManager.GetString("GroupingTypeYes", resourceCulture);
            }
        }
        
        internal static string PitchParameterDescription {
            get {
                return ResourceManager.GetString("PitchParameterDescription", resourceCulture);
            }
        }
        
        internal static string PitchParameterName {
            get {
                return ResourceManager.GetString("PitchParameterName", resourceCulture);
            }
        }
        
        internal static string PointArrayParameterDescription {
            get {
                return ResourceManager.GetString("PointArrayParameterDescription", resourceCulture);
            }
        }
        
        internal static string PointArrayParameterName {
            get {
                return ResourceManager.GetString("PointArrayParameterName", resourceCulture);
            }
        }
        
        internal static string ShapeParameterDescription {
            get {
                return ResourceManager.GetString("ShapeParameterDescription", resourceCulture);
            }
        }
        
        internal static string ShapeParameterName {
            get {
                return ResourceManager.GetString("ShapeParameterName", resourceCulture);
            }
        }
    }
}
