/*
 * Base contract for every converter that maps one object type onto another.
 */
namespace Dradavex.MyBoardGameCollection.Mappers.Base
{
    public abstract class ToConverter<S, T> 
    {
        public abstract T Convert(S source, T destination);
    }
}
