/*
 * Holds one award name; inheriting Result gives each item its own ErrorMessage and IsSuccess.
 */
using Dradavex.MyBoardGameCollection.CloudService.Objects.Base;

namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   public class AwardResultItem : Result
   {

      /// <summary>
      /// Gets/Sets the Name
      /// </summary>
      public string Name { get; set; }

   }
}
