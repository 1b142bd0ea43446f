/*
 * Fills the About dialog from the running application and assembly metadata when it is built; the
 * OK button, which is also the Enter and Esc target, closes it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace _680xAssembler
{
    /// <summary>
    /// Help > About: product, version, copyright, company and description from the assembly.
    /// </summary>
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            // Must run first, because it creates the labels and text box that are filled below.
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            Text = String.Format("About {0}", Application.ProductName);
            labelProductName.Text = Application.ProductName;
            labelVersion.Text = String.Format("Version {0}", Application.ProductVersion);
            labelCopyright.Text = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute))).Copyright;
            labelCompanyName.Text = Application.CompanyName;
            textBoxDescription.Text = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute))).Description;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
