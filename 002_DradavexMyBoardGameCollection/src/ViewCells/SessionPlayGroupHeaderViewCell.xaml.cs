/*
 * Shows a play session group's name and item count in this header grid, refreshing both whenever a
 * new binding context arrives.
 */
using Dradavex.MyBoardGameCollection.ViewModels.Base;
using Dradavex.MyBoardGameCollection.ViewModels.PlaySessionList;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dradavex.MyBoardGameCollection.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SessionPlayGroupHeaderViewCell : Grid
    {
        public SessionPlayGroupHeaderViewCell()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A null context leaves the previous text in place.
            if (BindingContext != null)
            {
                UpdateView((ForListGrouped<PlaySessionForList>)BindingContext);
            }
        }

        private void UpdateView(ForListGrouped<PlaySessionForList> item)
        {
            HeaderText.Text = item.Name;
            // Only the first span is replaced, so any other spans defined in the XAML keep their
            // own text.
            ItemCount.FormattedText.Spans[0].Text = item.Count.ToString();
        }
    }
}
