/*
 * Gathers what goes with building a board game from cloud data: id arrays for three link kinds, a
 * complexity and a parent game. All of these can be set only within the assembly.
 * GetBoardGameLinks turns the id arrays into link objects.
 */
using System.Collections.Generic;

using Dradavex.MyBoardGameCollection.Models.System;
using Dradavex.MyBoardGameCollection.Models.User;
using Dradavex.MyBoardGameCollection.Models.Enumerations;

namespace Dradavex.MyBoardGameCollection.Data.Objects
{
    public class SupportingDataForCloudToBoardGame
    {
        public string[] CategoryIds { get; internal set; }
        public string[] MechanicIds { get; internal set; }
        public string[] TypeIds { get; internal set; }
        public Complexity Complexity { get; internal set; }
        public BoardGame ParentBoardGame { get; internal set; }

        /// <summary>
        /// Emits one link per id, in the order category, mechanic, type, and keeps duplicates. For
        /// example, two category ids and one type id give three links. Only LinkId and LinkType are
        /// filled in. All three arrays must be assigned before the call, because each one is
        /// enumerated.
        /// </summary>
        public List<BoardGameLink> GetBoardGameLinks()
        {
            var links = new List<BoardGameLink>();

            foreach (var item in CategoryIds)
            {
                links.Add(new BoardGameLink
                {
                    LinkId = item,
                    LinkType = LinkTypes.Category
                });
            }

            foreach (var item in MechanicIds)
            {
                links.Add(new BoardGameLink
                {
                    LinkId = item,
                    LinkType = LinkTypes.Mechanic
                });
            }

            foreach (var item in TypeIds)
            {
                links.Add(new BoardGameLink
                {
                    LinkId = item,
                    LinkType = LinkTypes.Type
                });
            }
            return links;
        }
    }
}
