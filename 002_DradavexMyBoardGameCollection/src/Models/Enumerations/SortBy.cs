/*
 * Sort orders for the list; Default is the same value as Name_Asc, zero.
 */
namespace Dradavex.MyBoardGameCollection.Models.Enumerations
{
   public enum SortBy
   {
      Name_Asc = 0,
      Score_Desc = 1,
      PurchasedOn_Desc = 2,
      Year_Desc = 3,
      Complexity_Asc = 4,
      Default = Name_Asc
   }
}
