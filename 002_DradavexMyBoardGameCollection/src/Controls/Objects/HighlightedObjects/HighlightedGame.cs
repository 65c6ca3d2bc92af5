using Prism.Mvvm;
using System;

namespace Dradavex.MyBoardGameCollection.Controls.Objects.HighlightedObjects
{
   /// <summary>
   /// Data for one featured game banner. Every field may be null, both dates are nullable, and
   /// BoardGameGeekId is kept as a string, not a number.
   /// </summary>
   public class HighlightedGame
   {
      /// <summary>
      /// Gets/Sets the Title for the banner
      /// </summary>
      public string Title { get; set; }

      /// <summary>
      /// Gets/Sets the description for the banner
      /// </summary>
      public string Subtitle { get; set; }

      /// <summary>
      /// Gets/Sets the language for this banner
      /// </summary>
      public string LanguageTwoLetterCode { get; set; }
      /// <summary>
      /// Gets/Sets the Action URL
      /// </summary>
      public string ActionUrl { get; set; }

      /// <summary>
      /// Gets/Sets the Action type
      /// </summary>
      public string ActionType { get; set; }

      /// <summary>
      /// Where the image comes from for this banner
      /// </summary>
      public string ImageUrl { get; set; }

      /// <summary>
      /// Gets/Sets the URL to Navigate to
      /// </summary>
      public string Url { get; set; }

      /// <summary>
      /// Gets/Sets the BoardGameGeek Id
      /// </summary>
      public string BoardGameGeekId { get; set; }

      /// <summary>
      /// Gets/Sets the Start Date
      /// </summary>
      public DateTime? StartDate { get; set; }

      /// <summary>
      /// Gets/Sets the End Date
      /// </summary>
      public DateTime? EndDate { get; set; }
   }
}
