/*
 * Lets the user collect words, each tagged with an operator from a drop-down, and joins them into
 * one search term. Adding or removing edits _words and then calls UpdateTerm, which rebuilds the
 * list box and the term text from that list alone. OK or Cancel publishes a term on the completion
 * topic and resets the builder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using SearchOperator = PELNERIX.SearchModule.Constants.Enums.SearchOperator;

namespace PELNERIX.SearchModule.Views
{
    /// <summary>
    /// Builds a search term from words, each joined by an operator: AND words must all be
    /// present, any one of the OR words must be, NOT words are excluded. For example AND lamp,
    /// OR red, OR blue, NOT broken gives "lamp (red,blue) -broken".
    /// </summary>
    [SmartPart]
    public partial class SearchTermBuilder : UserControl
    {
        /// <summary>
        /// Kept in the order added; list box rows mirror it one for one, which butRemove_Click
        /// relies on when it removes by row index.
        /// </summary>
        private List<KeyValuePair<SearchOperator, string>> _words = new List<KeyValuePair<SearchOperator, string>>();

        public SearchTermBuilder()
        {
            InitializeComponent();
            // Offers every SearchOperator value, with AND preselected so butAdd_Click has an item
            // to cast from the start.
            foreach (SearchOperator op in Enum.GetValues(typeof(SearchOperator)))
            {
                ddlOperator.Items.Add(op);
            }
            ddlOperator.SelectedItem = SearchOperator.AND;
        }

        [EventPublication("topic://PELNERIX/SearchTermBuilderComplete")]
        public event EventHandler<DataEventArgs<string>> SearchTermBuilderComplete;

        private void UpdateTerm()
        {
            lbWords.Items.Clear();
            List<string> all = new List<string>();
            List<string> any = new List<string>();
            List<string> excluded = new List<string>();
            foreach (KeyValuePair<SearchOperator, string> word in _words)
            {
                lbWords.Items.Add(word.Key + " " + word.Value);
                // A word whose operator is none of these three is listed but left out of the term.
                switch (word.Key)
                {
                    case SearchOperator.AND: all.Add(word.Value); break;
                    case SearchOperator.OR: any.Add(word.Value); break;
                    case SearchOperator.NOT: excluded.Add("-" + word.Value); break;
                }
            }
            // AND words come first, then the OR group, then NOT words, whatever the order they
            // were added in; OR x alone gives "(x)".
            if (any.Count > 0)
            {
                all.Add("(" + string.Join(",", any.ToArray()) + ")");
            }
            all.AddRange(excluded);
            txtTerm.Text = string.Join(" ", all.ToArray());
        }

        private void Complete(string term)
        {
            // txtTerm.Text was read as the argument before this clear, so the emptied term does
            // not reach subscribers.
            _words.Clear();
            UpdateTerm();
            if (SearchTermBuilderComplete != null)
            {
                SearchTermBuilderComplete(this, new DataEventArgs<string>(term));
            }
        }

        private void butAdd_Click(object sender, EventArgs e)
        {
            // Spaces and commas both split, so "a, b" with AND adds two words; a blank box adds
            // none.
            foreach (string word in txtWord.Text.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                _words.Add(new KeyValuePair<SearchOperator, string>((SearchOperator)ddlOperator.SelectedItem, word));
            }
            txtWord.Text = string.Empty;
            UpdateTerm();
        }

        private void butRemove_Click(object sender, EventArgs e)
        {
            if (lbWords.SelectedIndex < 0)
            {
                return;
            }
            _words.RemoveAt(lbWords.SelectedIndex);
            UpdateTerm();
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            Complete(txtTerm.Text);
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            Complete(string.Empty);
        }
    }
}
