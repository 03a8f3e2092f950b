using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Autodesk.Civil.Custom.Utilities
{
    // This form will list section view styles and section view band style sets for selection
    public partial class SelectSectionViewStyles : System.Windows.Forms.Form
    {
        /// <summary>
        /// Starts true so closing the dialog without OK reports cancel. Only the OK handler clears
        /// it.
        /// </summary>
        public bool canceled = true;
        public String sectionViewStyle;
        public String sectionViewBandStyleSet;
        public String sectionStyle;

        public SelectSectionViewStyles()
        {
            InitializeComponent();
        }

        private void SelectSectionViewStyles_Load(object sender, EventArgs e)
        {
            String[] styleNames = null;

            // Populate the combo boxes with data from the database
            styleNames = GetSectionStyles();
            foreach (String item in styleNames)
            {
                ComboSectionStyle.Items.Add(item);
            }

            styleNames = GetSectionViewStyles();
            foreach (String item in styleNames)
            {
                ComboSectionViewStyle.Items.Add(item);
            }

            styleNames = GetSectionViewBandStyleSets();
            foreach (String item in styleNames)
            {
                ComboBandStyleSet.Items.Add(item);
            }

            // Set default values: the first name of each list that has one
            if (ComboSectionStyle.Items.Count > 0) ComboSectionStyle.SelectedIndex = 0;
            if (ComboSectionViewStyle.Items.Count > 0) ComboSectionViewStyle.SelectedIndex = 0;
            if (ComboBandStyleSet.Items.Count > 0) ComboBandStyleSet.SelectedIndex = 0;

        }

        // Get a list of section styles
        public static String[] GetSectionStyles()
        {

            // Static so callers can list the names without showing the form. It reads whichever
            // document C3DCOM currently points at.
            String[] sortedNames = null;
            List<String> names = new List<String>();

            //Get active document reference
            var docCOM = C3DCOM.AeccDoc;
            var dbCOM = C3DCOM.AeccDb;

            // Loop through collection and build a string array from names
            foreach (Autodesk.AECC.Interop.Land.AeccSectionStyle item in docCOM.SectionStyles)
            {
                names.Add(item.Name.ToString());
            }

            // Sort the list and convert to array
            if (names.Count > 0)
            {
                // Sorted so the combo box lists names alphabetically rather than in drawing
                // collection order.
                names.Sort();
                sortedNames = new string[names.Count];
                names.CopyTo(sortedNames, 0);
            }
            else
            {
                // With no styles in the drawing, this returns an empty array.
                sortedNames = new string[0];
            }

            return sortedNames;
        }

        // Get a list of section view styles
        public static String[] GetSectionViewStyles()
        {
            String[] sortedNames = null;
            List<String> names = new List<String>();

            //Get active document reference
            var docCOM = C3DCOM.AeccDoc;
            var dbCOM = C3DCOM.AeccDb;

            // Loop through collection and build a string array from names
            foreach (Autodesk.AECC.Interop.Land.AeccSectionViewStyle item in docCOM.SectionViewStyles)
            {
                names.Add(item.Name.ToString());
            }

            // Sort the list and convert to array
            if (names.Count > 0)
            {
                names.Sort();
                sortedNames = new string[names.Count];
                names.CopyTo(sortedNames, 0);
            }
            else
            {
                sortedNames = new string[0];
            }

            return sortedNames;
        }

        // Get a list of Section view band style sets
        public static String[] GetSectionViewBandStyleSets()
        {
            String[] sortedNames = null;
            List<String> names = new List<String>();

            //Get active document reference
            var docCOM = C3DCOM.AeccDoc;
            var dbCOM = C3DCOM.AeccDb;

            // Loop through collection and build a string array from names
            foreach (Autodesk.AECC.Interop.Land.AeccSectionViewBandStyleSet item in docCOM.SectionViewBandStyleSets)
            {
                names.Add(item.Name);
            }

            // Sort the list and convert to array
            if (names.Count > 0)
            {
                names.Sort();
                sortedNames = new string[names.Count];
                names.CopyTo(sortedNames, 0);
            }
            else
            {
                sortedNames = new string[0];
            }

            return sortedNames;
        }

        // OK button
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // The choices, picked from the lists or typed in, are copied into the public fields
            // before canceled is cleared. Callers read them after the form closes.
            sectionStyle = ComboSectionStyle.Text;
            sectionViewStyle = ComboSectionViewStyle.Text;
            sectionViewBandStyleSet = ComboBandStyleSet.Text;
            canceled = false;
            this.Close();
        }

        // Cancel button
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // Set again so an instance that was accepted earlier still reports cancel on this
            // close.
            canceled = true;
            this.Close();
        }
    }
}
