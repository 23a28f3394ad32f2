/*
 * Loads a text file that sits in the application folder into the rich text box when the form
 * loads, and closes the form from the exit button. The utils setting decides which of two file
 * names is appended to the startup path. Any failure to open or read the file is shown in a
 * message box, and the box keeps whatever text it already had.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using TEMPerHUM.Properties;

namespace TEMPerHUM
{
    public partial class InstructionsForm : Form
    {
        public InstructionsForm()
        {
            InitializeComponent();
        }

        private void InstructionsForm_Load(object sender, EventArgs e)
        {
            try
            {
                string path = Application.StartupPath + Resources.LookupStrings.Get(8834);
                // utils picks the file: 0 takes the first name and any other value takes the
                // second.
                if (TEMPerHUM.Properties.Settings.Default.utils == 0)
                {
                    path += Resources.LookupStrings.Get(8856);
                }
                else
                {
                    path += Resources.LookupStrings.Get(8900);
                }
                // The reader and the stream are closed only on the success path, so if ReadToEnd
                // throws, the catch below runs before they are closed.
                FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(stream, Encoding.Default);
                string s = sr.ReadToEnd();
                sr.Close();
                stream.Close();
                this.rtbContent.Text = s;
            }
            catch (Exception ex)
            { 
                MessageBox.Show(ex.Message); 
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
