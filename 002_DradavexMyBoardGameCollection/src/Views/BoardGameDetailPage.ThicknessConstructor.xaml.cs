/*
 * Builds the board game detail page from its compiled XAML, then switches off the
 * UseQustomizedThickness setting that the base content page exposes.
 */
using System.Net.Http;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Dradavex.MyBoardGameCollection.Constants;
using Dradavex.MyBoardGameCollection.ViewModels;
using Dradavex.MyBoardGameCollection.Views.Base;

namespace Dradavex.MyBoardGameCollection.Views
{
    /// <summary>
    /// Boardgame Detailseite
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardGameDetailPage : BaseContentPage
    {
        public BoardGameDetailPage ()
        {
            InitializeComponent ();
            // Assigned after InitializeComponent, so this value replaces anything the XAML markup
            // may have set for the same property.
            UseQustomizedThickness = false;
        }
    }
}
