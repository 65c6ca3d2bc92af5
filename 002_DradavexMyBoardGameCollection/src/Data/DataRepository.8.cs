using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Dradavex.MyBoardGameCollection.CloudService.CloudSync;
using Dradavex.MyBoardGameCollection.Extensions;
using Dradavex.MyBoardGameCollection.Models.User;

namespace Dradavex.MyBoardGameCollection.Data
{
    public partial class DataRepository
    {
        /// <summary>
        /// Deletes language rows that share a name with another row and are not referenced by any
        /// board game. Saves once at the end, then syncs unless surpressSync is true.
        /// </summary>
        public async Task RemoveUnusedDuplicateLanguages(bool surpressSync)
        {
            List<Language> languages = await DataContext.Languages.FromSqlBuilder(DataContext.GetSqlBuilderForNotUniqueLanguageNames()).ToListAsync();

            if (languages.Count == 0)
                return;

            foreach (Language language in languages)
            {
                List<Language> items = await DataContext.Languages.Where(x => x.Name == language.Name).ToListAsync();

                // Walks backwards so RemoveAt(i) does not shift the indexes still to visit. Stops
                // when only one row of a name is left, so that one is always kept even if unused.
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    if (i == 0 &&
                        items.Count == 1)
                        break;

                    // A row still referenced by a board game is kept, so several used rows with
                    // the same name can all remain.
                    if (await DataContext.BoardGames.AnyAsync(x => x.LanguageId == items[i].Id) == false)
                    {
                        DataContext.Languages.Remove(items[i]);
                        items.RemoveAt(i);
                    }
                }
            }

            await DataContext.SaveChangesAsync();

            // Callers running several cleanup steps can pass true and sync once themselves.
            if (surpressSync == false)
                await CloudSyncManager.Sync(EventAggregator, Dotmim.Sync.Enumerations.SyncType.Normal);
        }
    }
}
