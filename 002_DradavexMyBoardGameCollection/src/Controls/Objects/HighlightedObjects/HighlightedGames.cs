/*
 * Names a list of highlighted banner games, adding nothing to List<HighlightedGame> beyond a
 * parameterless constructor.
 */
using Prism.Mvvm;
using System.Collections.Generic;

namespace Dradavex.MyBoardGameCollection.Controls.Objects.HighlightedObjects
{
   public class HighlightedGames : List<HighlightedGame>
   {
      /// <summary>
      /// Constructor
      /// </summary>
      public HighlightedGames() : base()
      {
      }
   }
}
