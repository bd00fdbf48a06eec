namespace BrideDor.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AppStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BrideDor.Resources.AppStrings", typeof(AppStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Analyzing your text...
        /// </summary>
        public static string AnalysisViewModel_Analyze_Loading_Text {
            get {
                return ResourceManager.GetString("AnalysisViewModel_Analyze_Loading_Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Continue with large text?
        /// </summary>
        public static string Continue_with_large_text {
            get {
                return ResourceManager.GetString("Continue_with_large_text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The document is empty. Add some text and try again.
        /// </summary>
        public static string DocumentEmptyMessage {
            get {
                return ResourceManager.GetString("DocumentEmptyMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Empty document
        /// </summary>
        public static string EmptyDocument {
            get {
                return ResourceManager.GetString("EmptyDocument", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to An analysis of your whole manuscript.
        /// </summary>
        public static string ManuscriptAnalysisDescription {
            get {
                return ResourceManager.GetString("ManuscriptAnalysisDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manuscript Analysis
        /// </summary>
        public static string ManuscriptAnalysisName {
            get {
                return ResourceManager.GetString("ManuscriptAnalysisName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to How a reader may experience your text.
        /// </summary>
        public static string ReaderImpressionDescription {
            get {
                return ResourceManager.GetString("ReaderImpressionDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reader Impression
        /// </summary>
        public static string ReaderImpressionName {
            get {
                return ResourceManager.GetString("ReaderImpressionName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You have chosen to analyze a large amount of text. This may take a while. Do you want to continue?
        /// </summary>
        public static string You_have_chosen_to_analyze_a_large_amount_of_text {
            get {
                return ResourceManager.GetString("You_have_chosen_to_analyze_a_large_amount_of_text", resourceCulture);
            }
        }
    }
}
