namespace CaltaZa.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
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
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CaltaZa.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   このリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Bitmap CodeSnippet_6225 {
            get {
                object obj = ResourceManager.GetObject("CodeSnippet_6225", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Constant_495 {
            get {
                object obj = ResourceManager.GetObject("Constant_495", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string EmbeddedFunction_SM5 {
            get {
                return ResourceManager.GetString("EmbeddedFunction_SM5", resourceCulture);
            }
        }
        
        internal static string EmbeddedFunctions {
            get {
                return ResourceManager.GetString("EmbeddedFunctions", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Field {
            get {
                object obj = ResourceManager.GetObject("Field", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FieldIcon {
            get {
                object obj = ResourceManager.GetObject("FieldIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FieldsHeader_16x {
            get {
                object obj = ResourceManager.GetObject("FieldsHeader_16x", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string GlobalVariable {
            get {
                return ResourceManager.GetString("GlobalVariable", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap IntelliSense_Keywords_6226 {
            get {
                object obj = ResourceManager.GetObject("IntelliSense_Keywords_6226", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string LocalVariable {
            get {
                return ResourceManager.GetString("LocalVariable", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Method_636 {
            get {
                object obj = ResourceManager.GetObject("Method_636", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StateGroupFunction_SM5 {
            get {
                return ResourceManager.GetString("StateGroupFunction_SM5", resourceCulture);
            }
        }
        
        internal static string Struct {
            get {
                return ResourceManager.GetString("Struct", resourceCulture);
            }
        }
        
        internal static string StructMember {
            get {
                return ResourceManager.GetString("StructMember", resourceCulture);
            }
        }
        
        internal static string Texture1DArrayFunction_SM5 {
            get {
                return ResourceManager.GetString("Texture1DArrayFunction_SM5", resourceCulture);
            }
        }
        
        internal static string Texture1DFunction_SM5 {
            get {
                return ResourceManager.GetString("Texture1DFunction_SM5", resourceCulture);
            }
        }
        
        internal static string Texture2DArrayFunction_SM5 {
            get {
                return ResourceManager.GetString("Texture2DArrayFunction_SM5", resourceCulture);
            }
        }
        
        internal static string Texture2DFunction_SM5 {
            get {
                return ResourceManager.GetString("Texture2DFunction_SM5", resourceCulture);
            }
        }
        
        internal static string Texture2DMSArrayFunction_SM5 {
            get {
                return ResourceManager.GetString("Texture2DMSArrayFunction_SM5", resourceCulture);
            }
        }
        
        internal static string Texture2DMSFunction_SM5 {
            get {
                return ResourceManager.GetString("Texture2DMSFunction_SM5", resourceCulture);
            }
        }
        
        internal static string Texture3DFunction_SM5 {
            get {
                return ResourceManager.GetString("Texture3DFunction_SM5", resourceCulture);
            }
        }
        
        internal static string TextureCUBEArrayFunction_SM5 {
            get {
                return ResourceManager.GetString("TextureCUBEArrayFunction_SM5", resourceCulture);
            }
        }
        
        internal static string TextureCUBEFunction_SM5 {
            get {
                return ResourceManager.GetString("TextureCUBEFunction_SM5", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Type_527 {
            get {
                object obj = ResourceManager.GetObject("Type_527", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TypeDescription {
            get {
                return ResourceManager.GetString("TypeDescription", resourceCulture);
            }
        }
        
        internal static string TypeIdentifier {
            get {
                return ResourceManager.GetString("TypeIdentifier", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap ValueType_547 {
            get {
                object obj = ResourceManager.GetObject("ValueType_547", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
