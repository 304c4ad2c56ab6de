/*
 * Fills the designer-built labels of an about panel from the executing assembly's metadata
 * attributes. The constructor must call InitializeComponent first so the labels exist, then reads
 * each value through the accessor properties, which query the assembly on every get. A missing
 * attribute gives an empty string, except the title, which falls back to the file name.
 */
using System;
using System.Reflection;
using Tools;

namespace Tools
{
  public partial class aboutControl : System.Windows.Forms.UserControl
    {
      public aboutControl()
        {
          InitializeComponent();
          this.Text = String.Format("About {0}", AssemblyTitle);
          labelProductName.Text = AssemblyTitle;
          labelVersion.Text = String.Format("Version {0}", AssemblyVersion);
          labelCopyright.Text = AssemblyCopyright;
          labelCompanyName.Text = AssemblyCompany;
        }

      #region Assembly Attribute Accessors

      public string AssemblyTitle {
          get {
              object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
              if (attributes.Length > 0) {
                  AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                  // An empty title counts as missing, so an assembly with an empty title attribute
                  // still shows a name.
                  if (titleAttribute.Title != "") {
                      return titleAttribute.Title;
                    }
                }
              // The CodeBase location is cut to its file name without extension, e.g. a CodeBase
              // ending in App.exe gives "App".
              return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

      public string AssemblyVersion {
          get {
              return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

      public string AssemblyDescription {
          get {
              object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
              // When the attribute is absent this returns "" rather than null, so a label assigned
              // from it never gets null; the three accessors below do the same.
              if (attributes.Length == 0) {
                  return "";
                }
              return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

      public string AssemblyProduct {
          get {
              object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
              if (attributes.Length == 0) {
                  return "";
                }
              return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

      public string AssemblyCopyright {
          get {
              object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
              if (attributes.Length == 0) {
                  return "";
                }
              return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

      public string AssemblyCompany {
          get {
              object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
              if (attributes.Length == 0) {
                  return "";
                }
              return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
      #endregion
    }
}
