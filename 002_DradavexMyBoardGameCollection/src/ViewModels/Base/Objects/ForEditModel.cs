/*
 * Edit model whose item counts as new while Id is null or empty; setting Id also raises a change
 * notification for IsNew.
 */
namespace Dradavex.MyBoardGameCollection.ViewModels.Base.Objects
{
    public class ForEditModel : ModelBase
    {
        public bool IsNew => string.IsNullOrEmpty(Id);

        public string Id
        {
            get => GetValue<string>(nameof(Id));
            set
            {
                SetValue(value, nameof(Id));
                RaisePropertyChanged(nameof(IsNew));
            }
        }
    }
}
