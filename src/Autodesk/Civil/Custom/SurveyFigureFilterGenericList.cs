/*
 * Lets a user pick a subset of a supplied string list in a modal dialog, with every item ticked at
 * first. The constructor stores the title and items, Load fills and ticks the list, the two select
 * buttons set every box, and OK or Cancel sets ListItemsChecked before closing, so callers read it
 * after the dialog returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Autodesk.Civil.Custom
{
    public partial class SurveyFigureFilterGenericList : Form
    {
        private List<string> _listItems { get; set; }
        /// <summary>
        /// Stays null until OK is pressed, and Cancel resets it to null, so null means no choice
        /// was confirmed.
        /// </summary>
        private List<string> _listItemsChecked;
        private string _formTitle { get; set; }

        internal List<string> ListItemsChecked
        {
            get { return _listItemsChecked; }
        }

        public SurveyFigureFilterGenericList(string formTitle, List<string> listItems)
        {
            this._listItems = listItems;
            this._formTitle = formTitle;
            InitializeComponent();
        }

        private void SurveyFigureFilterGenericList_Load(object sender, EventArgs e)
        {
            this.Text = _formTitle;
            // A null item list throws here when the dialog loads, not in the constructor.
            foreach (string item in _listItems)
            {
                this.checkedListBox.Items.Add(item);
            }
            for (int i = 0; i < this.checkedListBox.Items.Count; ++i)
            {
                this.checkedListBox.SetItemCheckState(i, CheckState.Checked);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this._listItemsChecked = new List<string>();
            foreach (object item in this.checkedListBox.CheckedItems)
            {
                _listItemsChecked.Add(item.ToString());
            }
            // Sorting makes the result independent of the input order, so checked items "b" and
            // "a" come back as "a", "b".
            _listItemsChecked.Sort();
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _listItemsChecked = null;
            Close();
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.checkedListBox.Items.Count; ++i)
            {
                this.checkedListBox.SetItemCheckState(i, CheckState.Checked);
            }
        }

        private void btnUnSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.checkedListBox.Items.Count; ++i)
            {
                this.checkedListBox.SetItemCheckState(i, CheckState.Unchecked);
            }
        }
    }
}
