/*
 * Media kinds numbered Image 0, Video 1, Url 2, with None set to -1.
 */
namespace Dradavex.MyBoardGameCollection.Models.Enumerations
{
   public enum MediaTypes
   {
      Image,
      Video,
      Url,
      None = -1
   }
}
