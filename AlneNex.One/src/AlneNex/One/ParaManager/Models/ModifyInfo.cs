/*
 * Holds a suffix, a prefix and a regular-expression pattern with its replacement text, and applies
 * the pattern pair to strings through the .NET Regex engine. The constructor sets all four
 * settings to empty strings, so none of them is null after construction. ReplaceWithRegex and
 * HasMatch both treat Replace as a pattern, so it must be a valid regular expression whenever
 * either one is called.
 */
namespace AlneNex.One.ParaManager.Models {
    using System;
    using System.Text.RegularExpressions;
    
    
    public partial class ModifyInfo {
        
        private string sufix;
        
        private string prefix;
        
        private string replace;
        
        private string with;
        
        public ModifyInfo() {
            this.Sufix = "";
            this.Prefix = "";
            this.Replace = "";
            this.With = "";
        }
        
        public string Sufix {
            get {
                return this.sufix;
            }
            set {
                this.sufix = value;
            }
        }
        
        public string Prefix {
            get {
                return this.prefix;
            }
            set {
                this.prefix = value;
            }
        }
        
        public string Replace {
            get {
                return this.replace;
            }
            set {
                this.replace = value;
            }
        }
        
        public string With {
            get {
                return this.with;
            }
            set {
                this.with = value;
            }
        }
        
        /// <summary>
        /// Every match of the Replace pattern anywhere in inputString is swapped for With, and With
        /// may use Regex substitutions such as $1. An invalid pattern makes Regex throw
        /// ArgumentException.
        /// </summary>
        public string ReplaceWithRegex(string inputString) {
            return Regex.Replace(inputString, this.Replace, this.With);
        }
        
        /// <summary>
        /// Returns true if the pattern matches any part of the input, not only the whole string.
        /// </summary>
        public bool HasMatch(string inputString) {
            return Regex.IsMatch(inputString, this.Replace);
        }
    }
}
