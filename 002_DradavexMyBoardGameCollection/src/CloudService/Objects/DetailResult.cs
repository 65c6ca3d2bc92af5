using System;
using System.Collections.Generic;
using Dradavex.MyBoardGameCollection.CloudService.Objects.Base;

namespace Dradavex.MyBoardGameCollection.CloudService.Objects
{
   /// <summary>
   /// Full details for one game. Counts, times and age are ints, so an unset value reads as 0, not
   /// null. Nothing here checks that a minimum is no larger than its maximum. Year and CloudId are
   /// strings, while Score and Weight are doubles. LanguageDependence is a plain int with no range
   /// enforced here. No list property has an initializer, so each is null until set and must be
   /// checked before iterating. Images reuse ImageResultItem; Videos use DetailVideoResult.
   /// </summary>
   public class DetailResult : Result
   {
      /// <summary>
      /// Gets/Sets the CloudId of the game
      /// </summary>
      public string CloudId { get; set; }
      /// <summary>
      /// Gets/Sets the Name of the game
      /// </summary>
      public string Name { get; set; }
      /// <summary>
      /// Gets/Sets the year of the game
      /// </summary>
      public string Year { get; set; }
      /// <summary>
      /// Gets/Sets the Description of the game
      /// </summary>
      public string Description { get; set; }
      /// <summary>
      /// Gets/Sets the Image of the game
      /// </summary>
      public string ImageUrl { get; set; }
      /// <summary>
      /// Gets/Sets the Minimum Players of the game
      /// </summary>
      public int MinPlayers { get; set; }
      /// <summary>
      /// Gets/Sets the Maximum Players of the game
      /// </summary>
      public int MaxPlayers { get; set; }

      /// <summary>
      /// Gets/Sets the Minimum Playtime of the game
      /// </summary>
      public int MinPlaytime { get; set; }
      /// <summary>
      /// Gets/Sets the Maximum Playtime of the game
      /// </summary>
      public int MaxPlaytime { get; set; }

      /// <summary>
      /// Gets/Sets the Minimum Age of the game
      /// </summary>
      public int MinAge { get; set; }

      /// <summary>
      /// Gets/Sets artists associated with the game
      /// </summary>
      public List<string> Artists { get; set; }

      /// <summary>
      /// Gets/Sets awards associated with the game
      /// </summary>
      public List<string> Awards { get; set; }

      /// <summary>
      /// Gets/Sets categories associated with the game
      /// </summary>
      public List<DetailCategoryResult> Categories { get; set; }

      /// <summary>
      /// Gets/Sets designers associated with the game
      /// </summary>
      public List<string> Designers { get; set; }

      /// <summary>
      /// Gets/Sets mechanics associated with the game
      /// </summary>
      public List<DetailMechanicResult> Mechanics { get; set; }

      /// <summary>
      /// Gets/Sets versions associated with the game
      /// </summary>
      public List<string> Versions { get; set; }

      /// <summary>
      /// Gets/Sets publishers associated with the game
      /// </summary>
      public List<string> Publishers { get; set; }

      /// <summary>
      /// Gets/Sets families associated with the game
      /// </summary>
      public List<string> Families { get; set; }




      /// <summary>
      /// Gets/Sets score  for this game
      /// </summary>
      public double Score { get; set; }

      /// <summary>
      /// Gets/Sets Weight for this game
      /// </summary>
      public double Weight { get; set; }

      /// <summary>
      /// Gets/Sets Alternate Names for this game
      /// </summary>
      public List<string> AlternateNames { get; set; }

      /// <summary>
      /// Gets/Sets Expansion Names for this game
      /// </summary>
      public List<string> Expansions { get; set; }

      /// <summary>
      /// Gets/Sets Language Dependence for this game
      /// </summary>
      public int LanguageDependence { get; set; }

      /// <summary>
      /// Gets/Sets Videos
      /// </summary>
      public List<DetailVideoResult> Videos { get; set; }

      /// <summary>
      /// Gets/Sets Images
      /// </summary>
      public List<ImageResultItem> Images { get; set; }

      /// <summary>
      /// Gets/Sets Thumb Url
      /// </summary>
      public string ThumbUrl { get; set; }

      /// <summary>
      /// Gets/Sets Type list
      /// </summary>
      public List<DetailTypeResult> Types { get; set; }

      /// <summary>
      /// Gets/Sets Parent or Child games
      /// </summary>
      public List<DetailParentResult> Parents { get; set; }

   }
}
