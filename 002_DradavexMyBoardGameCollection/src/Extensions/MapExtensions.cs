using Dradavex.MyBoardGameCollection.Mappers.Base;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Dradavex.MyBoardGameCollection.Extensions
{
    public static class MapExtensions
    {
        /// <summary>
        /// Convert an Item to another Object Model
        /// </summary>
        /// <typeparam name="TConvertor">Conversion mapper</typeparam>
        /// <typeparam name="TSource">Source Item</typeparam>
        /// <typeparam name="TTarget">Target Item</typeparam>
        public static TTarget Map<TConvertor, TSource, TTarget>(this TSource item)
                where TConvertor : ToConverter<TSource, TTarget>, new()
                where TTarget : class, new()
        {
            return Map<TConvertor, TSource, TTarget>(item, null);
        }

        /// <summary>
        /// Convert an Item to another Object Model
        /// </summary>
        /// <typeparam name="TConvertor">Conversion mapper</typeparam>
        /// <typeparam name="TSource">Source Item</typeparam>
        /// <typeparam name="TTarget">Target Item</typeparam>
        public static TTarget Map<TConvertor, TSource, TTarget>(this TSource item, TTarget target)
                where TConvertor : ToConverter<TSource, TTarget>, new()
                where TTarget : class, new()
        {
            // A null target is replaced by a new TTarget, so the converter always fills a non-null
            // object here.
            if (target == null)
            {
                target = new TTarget();
            }
            // A new converter is created on every call.
            return new TConvertor().Convert(item, target);
        }

        /// <summary>
        /// Convert IEnumerable all items of a specific object model to another Object Model
        /// </summary>
        /// <typeparam name="TConvertor">Conversion mapper</typeparam>
        /// <typeparam name="TSource">Source Item</typeparam>
        /// <typeparam name="TTarget">Target Item</typeparam>
        /// <param name="items">Source IEnumerable</param>
        public static IEnumerable<TTarget> MapToEnumerable<TConvertor, TSource, TTarget>(this List<TSource> items)
                where TConvertor : ToConverter<TSource, TTarget>, new()
                where TTarget : class
        {
            // One converter serves every item. Select is lazy, so conversion runs on enumeration,
            // and each new enumeration converts again.
            var iMapper = new TConvertor();
            // The converter receives a null target here and must create the result itself. TTarget
            // has no new() constraint on this path.
            return items.Select((o, i) => iMapper.Convert(o, null));
        }

        /// <summary>
        /// Convert List of all items of a specific object model to another Object Model
        /// </summary>
        /// <typeparam name="TConvertor">Conversion mapper</typeparam>
        /// <typeparam name="TSource">Source Item</typeparam>
        /// <typeparam name="TTarget">Target Item</typeparam>
        /// <param name="items">Source List</param>
        public static List<TTarget> MapToList<TConvertor, TSource, TTarget>(this List<TSource> items)
                where TConvertor : ToConverter<TSource, TTarget>, new()
                where TTarget : class
        {
            // ToList runs the lazy mapping once and keeps the results.
            return items.MapToEnumerable<TConvertor, TSource, TTarget>().ToList();
        }

        /// <summary>
        /// Convert List of all items of a specific object model to another Object Model
        /// </summary>
        /// <typeparam name="TConvertor">Conversion mapper</typeparam>
        /// <typeparam name="TSource">Source Item</typeparam>
        /// <typeparam name="TTarget">Target Item</typeparam>
        /// <param name="items">Source List</param>
        public static ObservableCollection<TTarget> MapToObservableCollection<TConvertor, TSource, TTarget>(this List<TSource> items)
                where TConvertor : ToConverter<TSource, TTarget>, new()
                where TTarget : class
        {
            return new ObservableCollection<TTarget>(items.MapToEnumerable<TConvertor, TSource, TTarget>());
        }

        public static ObservableCollection<TTarget> MapToObservableCollection<TConvertor, TSource, TTarget>(this List<TSource> items, ObservableCollection<TTarget> observableCollection)
                where TConvertor : ToConverter<TSource, TTarget>, new()
                where TTarget : class
        {
            if (observableCollection == null)
            {
                observableCollection = new ObservableCollection<TTarget>();
            }

            // Mapped items are appended; existing contents are kept, not cleared.
            observableCollection.AddRange(items.MapToEnumerable<TConvertor, TSource, TTarget>());

            return observableCollection;
        }
    }
}
