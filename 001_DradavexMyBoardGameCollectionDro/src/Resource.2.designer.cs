#pragma warning disable 1591

namespace Dradavex.MyBoardGameCollection.Droid {
    /// <summary>Gets resource identifier in the application assembly.</summary>
    public partial class Resource {
        /// <summary>Gets resource identifier in the application assembly.</summary>
        public partial class Style {
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style() {
            }
        }
    }
}
#pragma warning restore 1591
