//------------------------------------------------------------------------------
// Strongly typed access to Transforms.resx: the two export stylesheets (XSLT 1.0) that
// ExportFormat.getTransform loads for the standard formats.
//------------------------------------------------------------------------------

namespace Welberix.DALNENOR.Core {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Transforms {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Welberix.DALNENOR.Core.Transforms", typeof(Transforms).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Text, CSV and tab separated lines: one line per found file, then its hit lines.
        /// </summary>
        internal static string SeparatorTransform {
            get {
                return ResourceManager.GetString("SeparatorTransform");
            }
        }
        
        /// <summary>
        ///   An HTML page: one table per computer, one row per found file, with its hit lines.
        /// </summary>
        internal static string HTMLTransform {
            get {
                return ResourceManager.GetString("HTMLTransform");
            }
        }
    }
}
