/*
 * Popup page deriving from BasePopupPage whose code only loads its XAML-compiled layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Dradavex.MyBoardGameCollection.Views.Base;

namespace Dradavex.MyBoardGameCollection.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RedditPostsPopupPage : BasePopupPage
    {
        #region Constructors

        /// <summary>
        /// Class Constructor.
        /// </summary>
        public RedditPostsPopupPage()
        {
            // Builds the XAML-declared controls; code using named elements must run after this
            // call.
            InitializeComponent();
        }

        #endregion
    }
}
