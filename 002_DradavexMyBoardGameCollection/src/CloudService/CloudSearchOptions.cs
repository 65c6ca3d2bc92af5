using Dradavex.MyBoardGameCollection.Models.System;

namespace Dradavex.MyBoardGameCollection.CloudService
{
   /// <summary>
   /// Options for one game search. Each numeric bound is nullable, so it can be left unset, which
   /// is distinct from 0. The filter arrays may be null. Weight bounds are whole numbers, although
   /// DetailResult.Weight is a double, so a bound of 2 sits below a weight of 2.5. Page defaults to
   /// 0.
   /// </summary>
   public class CloudSearchOptions
   {
      /// <summary>
      /// Gets/Sets if the query is an advanded search or not
      /// </summary>
      public bool HasAdvancedSearch { get; set; }

      /// <summary>
      /// Gets/Sets the query
      /// </summary>
      public string Query { get; set; }

      /// <summary>
      /// Gets/Sets the collection of mechanic ids to search on
      /// </summary>
      public Mechanic[] Mechanics { get; set; }

      /// <summary>
      /// Gets/Sets the collection of category ids to search on
      /// </summary>
      public Category[] Categories { get; set; }

      /// <summary>
      /// Gets/Sets the collection of type ids to search on
      /// </summary>
      public GameType[] Types { get; set; }

      /// <summary>
      /// Gets/Sets the lowerbound for the minimum player count for which we want search results
      /// </summary>
      public int? MinPlayers { get; set; }

      /// <summary>
      /// Gets/Sets the upperbound for the maximum player count for which we want search results
      /// </summary>
      public int? MaxPlayers { get; set; }

      /// <summary>
      /// Gets/Sets the lowerbound for the age for which we want search results
      /// </summary>
      public int? MinAge { get; set; }

      /// <summary>
      /// Gets/Sets the lowerbound for the minimum playtime for which we want search results
      /// </summary>
      public int? MinPlaytime { get; set; }

      /// <summary>
      /// Gets/Sets the upperbound for the maximum playtime for which we want search results
      /// </summary>
      public int? MaxPlaytime { get; set; }

      /// <summary>
      /// Gets/Sets the year for which we want search results
      /// </summary>
      public int? PublishedYear { get; set; }

      /// <summary>
      /// Gets/Sets the lowerbound for the minimum weight for which we want search results
      /// </summary>
      public int? MinWeight { get; set; }

      /// <summary>
      /// Gets/Sets the upperbound for the maximum weight for which we want search results
      /// </summary>
      public int? MaxWeight { get; set; }

      /// <summary>
      /// Gets/Sets the page number to start at
      /// </summary>
      public int Page { get; set; } = 0;

      /// <summary>
      /// Gets/Sets which sort method to use
      /// </summary>
      public SortGamesBy SortBy { get; set; }

      /// <summary>
      /// SortBy falls to Default when unset, because 0 is the value of an unset enum field.
      /// </summary>
      public enum SortGamesBy
      {
         Default = 0,
         Rank = 1,
         Title = 2,
      }
   }
}
