/*
 * Exposes a title and a settable callback that takes a title string.
 */
using System;

namespace Dradavex.MyBoardGameCollection.Interfaces
{
    public interface ITitle
    {
        string Title { get; }

        Action<string> OnTitleUpdated
        {
            get;
            set;
        }
    }
}
