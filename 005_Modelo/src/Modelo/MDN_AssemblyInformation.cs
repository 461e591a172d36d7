/*
 * Reads assembly metadata attributes and version numbers through static string properties. Most
 * properties use Assembly.GetCallingAssembly, so they describe the assembly whose code invoked the
 * getter rather than this one. VersionFile instead reads the file version of the assembly that
 * holds this class. Each attribute getter takes the first matching attribute and falls back to an
 * empty string, except Title, which falls back to the assembly file name. The class keeps no
 * state, so every read repeats the reflection lookup.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
namespace Modelo
{
    public static class MDN_AssemblyInformation{
        public static string Company{
            get{
                object[] attributes = Assembly.GetCallingAssembly().GetCustomAttributes(
                    typeof(AssemblyCompanyAttribute), false);
                // Only index 0 is read. An assembly without the attribute yields an empty string,
                // not null, and the same pattern repeats in the getters below.
                if (attributes.Length > 0){
                    AssemblyCompanyAttribute companyAttribute = (AssemblyCompanyAttribute)attributes[0];
                    return companyAttribute.Company;
                }
                return String.Empty;
            }
        }
        public static string Copyright{
            get{
                object[] attributes = Assembly.GetCallingAssembly().GetCustomAttributes(
                    typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length > 0){
                    AssemblyCopyrightAttribute copyrightAttribute = (AssemblyCopyrightAttribute)attributes[0];
                    return copyrightAttribute.Copyright;
                }
                return String.Empty;
            }
        }
        public static string Description{
            get{
                object[] attributes = Assembly.GetCallingAssembly().GetCustomAttributes(
                    typeof(AssemblyDescriptionAttribute), false);
                if (attributes.Length > 0){
                    AssemblyDescriptionAttribute descriptionAttribute = (AssemblyDescriptionAttribute)attributes[0];
                    return descriptionAttribute.Description;
                }
                return String.Empty;
            }
        }
        public static string Product{
            get{
                object[] attributes = Assembly.GetCallingAssembly().GetCustomAttributes(
                    typeof(AssemblyProductAttribute), false);
                if (attributes.Length > 0){
                    AssemblyProductAttribute productAttribute = (AssemblyProductAttribute)attributes[0];
                    return productAttribute.Product;
                }
                return String.Empty;
            }
        }
        public static string Title{
            get{
                object[] attributes = Assembly.GetCallingAssembly().GetCustomAttributes(
                    typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0){
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // An attribute that is present but holds an empty title also falls through to
                    // the file-name fallback.
                    if (titleAttribute.Title.Length > 0)                        {
                            return titleAttribute.Title;
                        }
                }
                return Path.GetFileNameWithoutExtension(Assembly.GetCallingAssembly().CodeBase);
            }
        }
        public static string Trademark{
            get{
                object[] attributes = Assembly.GetCallingAssembly().GetCustomAttributes(
                    typeof(AssemblyTrademarkAttribute), false);
                if (attributes.Length > 0){
                    AssemblyTrademarkAttribute trademarkAttribute = (AssemblyTrademarkAttribute)attributes[0];
                    return trademarkAttribute.Trademark;
                }
                return String.Empty;
            }
        }
        public static string Version{
            get{
                // Builds Major.Minor.Build and gives each single-digit part a leading zero, so
                // 1.2.15 becomes 01.02.15, while 123 keeps three digits because only length 1 is
                // padded. Revision is left out here.
                string Version = "";
                if (Convert.ToString(Assembly.GetCallingAssembly().GetName().Version.Major).Length == 1)
                {
                    Version += "0";
                }
                Version += Convert.ToString(Assembly.GetCallingAssembly().GetName().Version.Major) +".";
                if (Convert.ToString(Assembly.GetCallingAssembly().GetName().Version.Minor).Length == 1)
                {
                    Version += "0";
                }
                Version += Convert.ToString(Assembly.GetCallingAssembly().GetName().Version.Minor) +".";
                if (Convert.ToString(Assembly.GetCallingAssembly().GetName().Version.Build).Length == 1)
                {
                    Version += "0";
                }
                Version += Convert.ToString(Assembly.GetCallingAssembly().GetName().Version.Build);
                return Version;
            }
        }
        public static string VersionFull{
            get { return Version + "." + Convert.ToString(Assembly.GetCallingAssembly().GetName().Version.Revision); }
        }
        public static string VersionMajor{
            get { return Convert.ToString(Assembly.GetCallingAssembly().GetName().Version.Major); }
        }
        public static string VersionMinor{
            get { return Convert.ToString(Assembly.GetCallingAssembly().GetName().Version.Minor); }
        }
        /// <summary>
        /// Returns the third version component, Build, as unpadded text.
        /// </summary>
        public static string VersionRevision{
            get { return Convert.ToString(Assembly.GetCallingAssembly().GetName().Version.Build); }
        }
        /// <summary>
        /// Returns the fourth version component, Revision, as unpadded text.
        /// </summary>
        public static string VersionBuild{
            get { return Convert.ToString(Assembly.GetCallingAssembly().GetName().Version.Revision); }
        }
        public static string VersionFile{
            get {
                // Uses GetExecutingAssembly rather than the calling assembly, so it reports the
                // Win32 file version of this library's own file, which can differ from its
                // assembly version.
                FileVersionInfo mFileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return mFileVersion.FileVersion.ToString();
            }
        }
    }
}
